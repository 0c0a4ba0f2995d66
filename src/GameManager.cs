/*
 * Keeps the single scene-wide game state: it counts completed goals and shows one message panel at
 * a time. Start registers the static instance and locks and hides the cursor for play. Goal
 * progress and the message methods both end by turning on the UI event system and showing the
 * cursor so panels can be clicked. All message methods share the messageEnabled flag: the first
 * one shown blocks the rest until DisableMessage is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other objects can't rely on it before this component's Start has run.
    /// </summary>
    public static GameManager instance;
    public int goalCount;
    public int goalCountRequired = 5;
    public GameObject messageTipped;
    public GameObject messageCollided;
    public GameObject messageElectrical;
    public GameObject messageLowerBoomLift;
    public GameObject messageGoalsCompleted;
    public GameObject goalCompletedTrigger;
    public ReplayControls replayControls;
    public EventSystem eventSystem;
    public AudioClip audioClipHit;
    public AudioSource audioSource;
    /// <summary>
    /// Set by EnableMessage and cleared only by DisableMessage; while true, every Message method
    /// returns at once.
    /// </summary>
    private bool messageEnabled;


    private void Start()
    {
        instance = this;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void GoalComplete()
    {
        goalCount++;
        
        // An equality test, so the completion step runs once: with the default 5, the fifth call
        // fires it and a sixth call skips it.
        if (goalCount == goalCountRequired)
        {
            Debug.Log("TODO: All goals completed. Go back to start!");            
            goalCompletedTrigger.SetActive(true);
            eventSystem.enabled = true;
            Cursor.visible = true;
        }
    }

    public void MessageGoalsCompleted()
    {
        if (messageEnabled)
            return;

        // Passing false skips the hit sound, which is kept for the failure messages.
        EnableMessage(false);
        Debug.Log("Message: Goals Completed!");
        messageGoalsCompleted.SetActive(true);
        eventSystem.enabled = true;
        Cursor.visible = true;
    }

    public void MessageTipped()
    {
        if (messageEnabled)
            return;

        EnableMessage();
        Debug.Log("Message: Tipped");        
        messageTipped.SetActive(true);
        eventSystem.enabled = true;
        Cursor.visible = true;
    }

    public void MessageCollided()
    {
        if (messageEnabled)
            return;

        EnableMessage();
        Debug.Log("Message: Collided");        
        messageCollided.SetActive(true);
        eventSystem.enabled = true;
        Cursor.visible = true;
    }

    public void MessageElectrical()
    {
        if (messageEnabled)
            return;
        
        EnableMessage();
        Debug.Log("Message: Electrical");        
        messageElectrical.SetActive(true);
        eventSystem.enabled = true;
        Cursor.visible = true;
    }

    public void MessageLowerBoomLift()
    {
        if (messageEnabled)
            return;
        
        EnableMessage();
        Debug.Log("Message: Lower Boom Lift");        
        messageLowerBoomLift.SetActive(true);
        eventSystem.enabled = true;
        Cursor.visible = true;
    }

    /// <summary>
    /// The flag is set after the sound, so a second message in the same frame still hits the guard.
    /// </summary>
    private void EnableMessage(bool isHit = true)
    {
        if (isHit)
        {
            PlayAudioHit();
        }

        messageEnabled = true;
    }

    /// <summary>
    /// Only clears the guard: it does not hide any panel, lock the cursor or disable the event
    /// system again.
    /// </summary>
    public void DisableMessage()
    {
        messageEnabled = false;
    }

    private void PlayAudioHit()
    {
        audioSource.PlayOneShot(audioClipHit);
    }
}
