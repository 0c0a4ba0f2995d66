/*
 * Moves this object up and down in its parent's space: each frame, holding U adds 0.1 to local Y
 * and holding J subtracts 0.1, keeping X and Z unchanged.
 */
using UnityEngine;

public class LiftUpDown : MonoBehaviour
{
    public float maxHeight = 30.03f;
    public float minHeight = -16.0f;
    public float currentHeight;
    public float moveY;

    void Update()
    {
        // Both limits are reassigned every frame, so any Inspector values for them are
        // overwritten.
        maxHeight = 30.03f;
        minHeight = -16.0f;

        currentHeight = transform.localPosition.y;

        //move up
        float currentLocX = transform.localPosition.x;
        float currentLocZ = transform.localPosition.z;

        if (Input.GetKey("u"))
        {
            if (currentHeight >= maxHeight)
            {
                Debug.Log("Lift is at maximum height.");
            }
            else
            {
                // The limit is checked before stepping, so the height can pass it by under 0.1,
                // e.g. 29.98 becomes 30.08.
                moveY = currentHeight + 0.1f;
                transform.localPosition = new Vector3(currentLocX, moveY, currentLocZ);
            }
        }

        //move down
        if (Input.GetKey("j"))
        {
            if (currentHeight <= minHeight)
            {
                Debug.Log("Lift is at minimum height.");
            }
            else
            {
                moveY = currentHeight - 0.1f;
                transform.localPosition = new Vector3(currentLocX, moveY, currentLocZ);
            }
        }

    }
}
