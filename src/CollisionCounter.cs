using UnityEngine;

public class CollisionCounter : MonoBehaviour
{
    // Variables for total number of collisions
    public float liftCollisionTotal;
    public float workerCollisionTotal;

    // Methods to monitor hazard collision counts
    void LiftCollisionCounter(float liftCollision)
    {
        liftCollisionTotal = liftCollisionTotal + liftCollision;
    }

    void WorkerCollisionCounter(float workerCollision)
    {
        workerCollisionTotal = workerCollisionTotal + workerCollision; 
    }
}
