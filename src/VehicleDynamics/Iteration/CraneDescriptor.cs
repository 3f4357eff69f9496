using UnityEngine;

namespace VehicleDynamics.Iteration
{
    /// <summary>
    /// Sits on the crane's 3D model and names its moving parts.
    /// </summary>
    public class CraneDescriptor : MonoBehaviour
    {
        public Transform[] Beams;
        public Transform Elbow;
        public Transform Body;
        public Rigidbody MainRB;
    }
}
