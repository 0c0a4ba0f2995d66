// Stand-in for the Unity components the scripts name (Unity is the host engine and is not rebuilt
// here): cameras and renderers as plain components, a Rigidbody that Host.Step moves by its
// velocity, damped by drag, and colliders whose events the host raises; there is no collision
// detection.
namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class MeshFilter : Component { }

    public class MeshRenderer : Component { }

    public class SkinnedMeshRenderer : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
        public Collider collider;

        internal Collision(Collider other) { collider = other; contacts = new[] { new ContactPoint { otherCollider = other } }; }
    }
}
