// Stand-in for the Unity engine's physics types: bodies, colliders and the collision that the host
// hands to OnCollisionEnter and OnCollisionExit. The host (here the start) plays the physics step.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float angularDrag = 0.05f;
        public Vector3 velocity;
        public Quaternion rotation = Quaternion.identity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        public void MoveRotation(Quaternion newRotation) => rotation = newRotation;
    }

    public enum ForceMode { VelocityChange }

    public class ConfigurableJoint : Component { }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Collision
    {
        public Collision(Collider collider, params ContactPoint[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }

        public Collider collider { get; }
        public ContactPoint[] contacts { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 normal)
        {
            this.normal = normal;
        }

        public Vector3 normal { get; }
    }

    public class ParticleSystem : Component
    {
        private Vector3 shapePosition;
        private Vector3 shapeScale = new Vector3(1f, 1f, 1f);

        public bool isEmitting { get; private set; }
        public ShapeModule shape => new ShapeModule(this);

        public void Play() => isEmitting = true;

        public void Stop() => isEmitting = false;

        /// <summary>A handle to the system's shape: setting a value changes the system.</summary>
        public struct ShapeModule
        {
            private readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Vector3 position { get => system.shapePosition; set => system.shapePosition = value; }
            public Vector3 scale { get => system.shapeScale; set => system.shapeScale = value; }
        }
    }
}
