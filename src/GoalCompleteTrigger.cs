/*
 * When a collider named "goal_complete_trigger" enters this object's trigger, stops the lift,
 * blocks further control, silences the car audio and asks GameManager to show the goals-completed
 * message.
 */
using UnityEngine;

public class GoalCompleteTrigger : MonoBehaviour
{
    public LiftController lift;

    private void OnTriggerEnter(Collider other)
    {
        // The name match is exact and case-sensitive, and the first test uses Unity's
        // object-to-bool check.
        if (other && other.name == "goal_complete_trigger")
        {
            lift.Stop();
            lift.enable = false;
            lift.carController.DisableAudio();
            GameManager.instance.MessageGoalsCompleted();
        }        
    }
}
