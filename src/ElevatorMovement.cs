/*
 * Plays the elevator up or down clip on the frame its key or virtual button is first pressed.
 */
using UnityEngine;

public class ElevatorMovement : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("u") || Input.GetButtonDown("Up"))
        {
            GetComponent<Animation>().Play("ElevatorUp");
            Debug.Log("u was pushed");
            
        }

        // Both checks run every frame, so if both fire, ElevatorDown is requested last.
        if (Input.GetKeyDown("p") || Input.GetButtonDown("Down"))
        {
            GetComponent<Animation>().Play("ElevatorDown");
            Debug.Log("p was pushed");
        }
    }
}
