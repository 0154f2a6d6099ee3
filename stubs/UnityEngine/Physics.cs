// Stand-in for the Unity engine's physics: bodies and colliders keep their state, and contacts are
// delivered by the start and the tests, as the physics engine would. Nothing is simulated.
namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity, angularVelocity;

        /// <summary>An impulse changes the velocity at once (unit mass).</summary>
        public void AddForce(Vector3 force, ForceMode mode) { if (mode == ForceMode.Impulse) velocity = velocity + force; }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { if (mode == ForceMode.Impulse) angularVelocity = angularVelocity + torque; }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>The Rigidbody on this object or its nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public readonly Collider collider;
        public readonly ContactPoint[] contacts;

        /// <summary>Stand-in only: a contact with another collider at a point.</summary>
        public Collision(Collider other, Vector3 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
