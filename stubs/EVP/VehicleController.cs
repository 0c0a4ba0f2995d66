// Stand-in for the EVP vehicle physics package's VehicleController (outside code, not had here):
// only the drive force that scissorMovement sets.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float maxDriveForce;
    }
}
