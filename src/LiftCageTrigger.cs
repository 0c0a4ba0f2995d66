/*
 * Stops the lift when the cage overlaps objects named "ground" or "electrical", or, if
 * checkForSceneColliders is set, "collider". It then has GameManager show a matching message. The
 * "collider" case also sets hitPlayer and mutes the car audio. OnMessageComplete clears that
 * state.
 */
using UnityEngine;

public class LiftCageTrigger : MonoBehaviour
{
    public LiftController lift;
    public bool checkForSceneColliders;

    private void OnTriggerStay(Collider other)
    {
        if (other)
        {
            if (other.name == "ground")
            {
                lift.hitCage = true;
                lift.Stop();
                GameManager.instance.MessageCollided();
            }

            if (other.name == "electrical")
            {
                lift.hitCage = true;
                lift.Stop();
                GameManager.instance.MessageElectrical();
            }

            if (checkForSceneColliders && other.name == "collider" && onExitResetTrigger)
            {
                onExitResetTrigger = false;
                lift.hitPlayer = true;
                lift.Stop();
                lift.carController.DisableAudio();
                GameManager.instance.MessageCollided();
            }
        }
    }

    /// <summary>
    /// Starts true so the first "collider" contact acts. Because OnTriggerStay repeats every
    /// physics step while overlapping, clearing this stops Stop and the message from repeating
    /// until OnTriggerExit sets it again.
    /// </summary>
    bool onExitResetTrigger = true;
    private void OnTriggerExit(Collider other)
    {
        if (checkForSceneColliders && other.name == "collider")
        {
            Debug.Log("Resetting trigger now");
            onExitResetTrigger = true;
        }
    }

    public void OnMessageComplete()
    {
        lift.hitPlayer = false;
        lift.carController.EnableAudio();
        lift.ResetAudio();
    }
}
