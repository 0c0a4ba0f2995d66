/*
 * Runs the opening cut scene: Start freezes the OpeningCutScene animation, disables the listed
 * behaviours and fills the message placeholders, then WaitForTimeAllowSkip shows the message
 * screen and first voice line for up to five seconds before restoring the animation speed and
 * starting HandleAnimation. HandleAnimation waits for the animation to end or a skip, then
 * re-enables the behaviours. The skip flag is shared by every stage: once set by SkipIntro input
 * or OnClickSkip it stays set, the path and audio event methods return early, and Event_End
 * restores the gameplay view and controls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StartingCutScene : MonoBehaviour
{
    public GameObject messageScreen;
    public Text message;
    /// <summary>
    /// Indexed 0 to 4 by the voice stages, so at least five sources are needed.
    /// </summary>
    public AudioSource[] openingAudio;
    public GUISkin openingSkin; // The GUI style to use for this message.
    public Rect textArea; // The screen area for the message.
    public float startTime;
    private bool skip = false;

    const string animName = "OpeningCutScene";

    public GameObject uiInputControlBtn;
    public GameObject uiInputControlPanel;
    public GameObject m_path1, m_path2, m_path3, m_path4;
    public GameObject m_endtarget;
    public GameObject m_lift;
    public GameObject skipBtn;
    public Behaviour[] itemsToDisable;

    public string title = "Scissor Lift Operations";
    public string subTitle = "Proper Platform Positioning";
    public int scenario = 1;
    public ScissorCameraSwitch cameraSwitch;

    Animation anim;
    float animSpeed;
    bool enableEndEvent = true;

    void Awake()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
        enableEndEvent = true;
    }

    void Start()
    {
        anim = GetComponent<Animation>();
        // Saved before the speed is zeroed so WaitForTimeAllowSkip can restore it later.
        animSpeed = anim[animName].speed;

        ToggleDisableItems(false);

        anim.Play(animName);
        // Playing then setting speed 0 holds the animation in place while the message screen is
        // shown.
        anim[animName].speed = 0;


        // With scenario 1, the [SCENARIO] token becomes "Scenario 1".
        message.text = message.text.Replace("[TITLE]", this.title);
        message.text = message.text.Replace("[SCENARIO]", "Scenario " + this.scenario);
        message.text = message.text.Replace("[SUBTITLE]", this.subTitle);


        ////if we need to lag for 5 seconds and show text
        StartCoroutine(WaitForTimeAllowSkip());


    }

    IEnumerator WaitForTimeAllowSkip()
    {
        //screen that show text and help button
        messageScreen.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        //VO start
        openingAudio[0].Play();

        float currentTime = Time.time;
        // Polls every frame and ends after five seconds or as soon as ShouldSkip reports a skip,
        // which also cuts short the animation wait that follows.
        while (Time.time < currentTime + 5.0f && !ShouldSkip())
        {
            yield return null;
        }

        messageScreen.SetActive(false);
        anim[animName].speed = animSpeed;
        StartCoroutine(HandleAnimation());
    }

    IEnumerator HandleAnimation()
    {
        GameObject.Find("TransparentPlatform2").SetActive(true);
        GameObject.Find("TransparentPlatform3").SetActive(true);
        while (GetComponent<Animation>().IsPlaying(animName))
        {
            if (ShouldSkip())
            {
                break;
            }
            yield return null;
        }

        GameObject.Find("TransparentPlatform2").SetActive(false);
        GameObject.Find("TransparentPlatform3").SetActive(false);
        ToggleDisableItems(true);

        // Event_End runs from here only when the scene was skipped.
        if (skip)
        {
            Event_End();
        }
    }

    /// <summary>
    /// check if need to skip cut scene
    /// if after 5 seconds and continue or press key to skip
    /// </summary>
    /// <returns></returns>
    bool ShouldSkip()
    {
        // Once true, skip is never cleared, so later checks return true without reading input.
        if (!skip)
        {
            if (Input.GetButtonDown("SkipIntro"))
            {
                skip = true;
            }
        }
        return skip;
    }

    void ToggleDisableItems(bool state)
    {
        foreach (Behaviour item in itemsToDisable)
        {
            if (item != null)
            {
                item.enabled = state;
            }
        }
    }

    //Button firesText on interface, onclick skip 
    public void OnClickSkip()
    {
        skip = true;
    }

    //Event_Start
    void Event_Start()
    {
        // Each event method below does nothing after a skip, so a skipped scene triggers no
        // further path changes or voice lines.
        if (skip)
            return;

        m_path2.SetActive(false);
        m_path3.SetActive(false);
        m_path4.SetActive(false);

        skipBtn.SetActive(true);

        Cursor.visible = true;
        // trigger the second voice
        openingAudio[1].Play();
    }

    //Path_2
    void Path_2()
    {
        if (skip)
            return;

        m_path1.SetActive(false);
        m_path2.SetActive(true);
    }

    //Audio_2
    void Audio_2()
    {
        if (skip)
            return;

        openingAudio[2].Play();
    }

    //Path_3
    void Path_3()
    {
        if (skip)
            return;

        m_path2.SetActive(false);
        m_path3.SetActive(true);
    }

    //Audio_3
    void Audio_3()
    {
        if (skip)
            return;

        openingAudio[3].Play();
    }

    //Event_4
    void Event_4()
    {
        if (skip)
            return;

        m_path3.SetActive(false);
        m_path4.SetActive(true);
        m_endtarget.SetActive(true);

        // trigger 4th voice
        openingAudio[4].Play();
    }

    void Event_End()
    {
        //This function should only be called once
        if (enableEndEvent)
        {
            // Cleared first so any later call does nothing.
            enableEndEvent = false;
            UnityEngine.Debug.Log("Event_END");
            m_path2.SetActive(false);
            m_path3.SetActive(false);
            m_path4.SetActive(false);
            m_endtarget.SetActive(false);

            // After the reset only the first path is visible.
            m_path1.SetActive(true);

            for (int i = 0; i < openingAudio.Length; i++)
            {
                openingAudio[i].Stop();
            }

            // Hands the view from this cut-scene camera and listener to the first-person pair held
            // by cameraSwitch.
            GetComponent<Camera>().enabled = false;
            GetComponent<AudioListener>().enabled = false;
            cameraSwitch.fpsCamera.enabled = true;
            cameraSwitch.fpsAudio.enabled = true;

            skipBtn.SetActive(false);
            Cursor.visible = false;
            uiInputControlPanel.SetActive(true);
            uiInputControlBtn.SetActive(true);

            // Passes the current Time.time to a RecordStartTime method on the DummyBox4 object.
            GameObject.Find("DummyBox4").SendMessage("RecordStartTime", Time.time);
        }
    }
}
