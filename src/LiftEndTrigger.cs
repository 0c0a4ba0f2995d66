/*
 * Sets lift.isLiftEnd while a collider named "liftstart" overlaps this trigger and clears it on
 * exit, which blocks lowering.
 */
using UnityEngine;

public class LiftEndTrigger : MonoBehaviour
{
    public LiftController lift;

    private void OnTriggerStay(Collider other)
    {
        if (other && other.name == "liftstart")
            lift.isLiftEnd = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other && other.name == "liftstart")
            lift.isLiftEnd = false;
    }
}
