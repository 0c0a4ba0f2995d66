using UnityEngine;

public class AnimateLiftUpDown : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Set variables for the upper and lower limits of the lift positions.  New limits are due to starting Y position of lift
        float yMax = 30.03f;
        float yMin = -9.97f;
        // Read before this frame's animation step, so the lift can pass a limit by up to one
        // frame's motion.
        float yPos = this.transform.localPosition.y;

        // Animates "LiftUp" while key "U" is held and the lift has not reached it's maximum vertical position
        if (Input.GetKey("u"))
        {
            // Plays animation only if the lifts upper Y position has not been reached
            if (yPos < yMax)
            {
                GetComponent<Animation>().Play("LiftUp");
            }
            else { Debug.Log("Lift is at maximum height."); }
        }

        // Animates "LiftDown" while key "I" is held and the lift has not reached it's minimum vertical position
        if (Input.GetKey("i"))
        {
            Debug.Log("i was pushed.");

            // Plays animation only if the lifts lower Y position has not been reached
            if (yPos > yMin)
            {
                // If both keys are held, this runs after LiftUp, and Play's default mode stops it,
                // so down wins.
                GetComponent<Animation>().Play("LiftDown");
            }
            else { Debug.Log("Lift is at minimum height."); }
        }
    }
}
