/*
 * Slides this object along its local Z: each frame, holding O adds 0.1 and holding L subtracts
 * 0.1, keeping X and Y unchanged, and logs a message instead of moving once a limit is reached.
 */
using UnityEngine;

public class PlatformInOut : MonoBehaviour {
    public float maxOut = 6.95f;
    public float maxIn = -1.8f;
    public float currentZ;
    public float moveZ;

    void Update()
    {
        // Reset every frame, so Inspector edits to these limits have no effect.
        maxOut = 6.95f;
        maxIn = -1.8f;

        currentZ = transform.localPosition.z;

        //move out
        float currentLocX = transform.localPosition.x;
        float currentLocY = transform.localPosition.y;

        if (Input.GetKey("o"))
        {
            if (currentZ >= maxOut)
            {
                Debug.Log("Platform is out all the way.");
            }
            else
            {
                // The step is per frame, not scaled by Time.deltaTime, and can pass the limit,
                // e.g. 6.9 becomes 7.0.
                moveZ = currentZ + 0.1f;
                transform.localPosition = new Vector3(currentLocX, currentLocY, moveZ);
            }
        }

        //move in
        if (Input.GetKey("l"))
        {
            if (currentZ <= maxIn)
            {
                Debug.Log("Platform is all the way in.");
            }
            else
            {
                moveZ = currentZ - 0.1f;
                transform.localPosition = new Vector3(currentLocX, currentLocY, moveZ);
            }
        }

    }

}
