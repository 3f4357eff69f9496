/*
 * Drives a crane model found on the main vehicle. Per-call input methods turn the elbow within
 * angle limits, extend or retract the beams one at a time, and turn the body with a coast-down
 * after release. Each frame, Update turns the beams' extension fractions into an exposed length
 * and adds the hook distance to get totalDistance. InitWithDependencies must run before the other
 * methods, since it finds the descriptor and sizes the beam array. Cargo calls raise or restore
 * the hook's angular drag.
 */
using System.Linq;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.ComponentBasedModel;
using VehicleDynamics.Iteration;
using Zenject;

public class CraneController : BaseVehicleComponent, ICraneController
{
    [Inject] private IVehicleService vehicleService;
    [HideInInspector]
    public CraneDescriptor craneDescriptor;
    [SerializeField] float minBeamPosition;
    /// <summary>
    /// One entry per beam, 0 when retracted and 1 when fully extended; Update sums them into the
    /// exposed length.
    /// </summary>
    [SerializeField] private float[] relativeDistanceBeam;
    [SerializeField] private float distanceExposed;
    [SerializeField] private float maxLength;
    [SerializeField] private float minLength;
    /// <summary>
    /// Index of the beam that UpdateBeams moves; it changes only when the current beam reaches a
    /// limit.
    /// </summary>
    private int beamId;
    [SerializeField] bool brake;
    /// <summary>
    /// Last nonzero rotation input and the seconds spent coasting since its release;
    /// DeselerateCraneRotation reads and resets both.
    /// </summary>
    float LastValue;
    float time;

    [Header("Hook")]
    [SerializeField] private float defaultAngularDragHook;
    [SerializeField] private float defaultAngularDragHookRotation;
    [SerializeField] private float minCableDistance;
    [SerializeField] private float hookDistance;

    public Rigidbody hook;
    public Rigidbody hook_point_Rotation;
    public ConfigurableJoint hook_joint;

    [Header("Crane Lift")]
    // 340 and 270 degrees, in the -180..180 range that UpdateCraneLift compares in.
    [SerializeField] private float maxElbowRotation = -20f;
    [SerializeField] private float minElbowRotation = -90f;
    [SerializeField] private float elbowRotationAcceleration = 5f;

    [Header("Beams")]
    [SerializeField] private float maxBeamPosition = 9.5f;
    [SerializeField] private float beamAcceleration = 0.2f;

    [Header("Crane Rotation")]
    [SerializeField] private float craneRotationAcceleration = 0.2f;

    [SerializeField] private float maxCableDistance = 120f;
    [Header("General")]
    [Tooltip("Hook distance + Beams distance")]
    [SerializeField] private float totalDistance;

    public float hookSpeed = 5f;
    public float hookSpeedRotation = 0.25f;

    private float currentRPMS;

    [Header("RPMs")]
    [SerializeField] private float minRPM = 1500;
    [SerializeField] private float maxRPM = 2100;

    public float commonSpeedBias = 0.01f;
    [SerializeField] bool rabbitMode;

    [Header("UNUSED")]
    [SerializeField] private float forwardAcceleration = 5f;
    [SerializeField] private float rotationAcceleration = 5f;


    public override void InitWithDependencies()
    {
        craneDescriptor = vehicleService.MainVehicle.Model3D.GetComponentInChildren<CraneDescriptor>();
        hookDistance = 0;
        beamId = 0;
        relativeDistanceBeam = new float[craneDescriptor.Beams.Length];

        Vector3 angles = craneDescriptor.Elbow.localEulerAngles;
        // Starts the elbow at 0.1 degrees, above maxElbowRotation, so at first only negative input
        // passes the limit check in UpdateCraneLift.
        angles.x = 0.1f;
        craneDescriptor.Elbow.localEulerAngles = angles;
    }

    public void UpdateCraneLift(float inputValue)
    {
        float currentAngle = craneDescriptor.Elbow.localEulerAngles.x;
        // localEulerAngles gives 0..360; 350 becomes -10 here so it compares against the negative
        // limits.
        if (currentAngle > 180) currentAngle -= 360;
        bool isMovingForward = inputValue > 0 && currentAngle < maxElbowRotation;
        bool isMovingBackward = inputValue < 0 && currentAngle > minElbowRotation;

        if (isMovingForward || isMovingBackward)
        {
            // The turn per call is not scaled by frame time, so the elbow's speed follows the call
            // rate.
            float resultAcceleration = elbowRotationAcceleration * inputValue;

            Vector3 smoothedVector = new Vector3(resultAcceleration, 0, 0);

            craneDescriptor.Elbow.Rotate(smoothedVector, Space.Self);
        }
    }
    public void UpdateBeams(float inputValue)
    {
        float newAcceleration = beamAcceleration * inputValue;
        // Extending moves a beam toward negative local z, so the retracted minBeamPosition is
        // expected above maxBeamPosition. Normalize then runs from 0 retracted to 1 extended; for
        // example, min 12, max 9.5 and z 10.75 give 0.5.
        var smoothedVector = new Vector3(0, 0, -newAcceleration);

        if (inputValue > 0)
        {
            if (craneDescriptor.Beams[beamId].localPosition.z > maxBeamPosition)
            {
                craneDescriptor.Beams[beamId].Translate(smoothedVector, Space.Self);
                relativeDistanceBeam[beamId] = Normalize(craneDescriptor.Beams[beamId].localPosition.z, minBeamPosition, maxBeamPosition);
            }
            else
            {
                relativeDistanceBeam[beamId] = 1;
                // The clamp holds the index on the last beam, which keeps being marked 1 while
                // input stays positive.
                beamId = Mathf.Clamp(1 + beamId, 0, craneDescriptor.Beams.Length - 1);
            }
        }
        else if (inputValue < 0)
        {
            if (craneDescriptor.Beams[beamId].localPosition.z < minBeamPosition)
            {
                craneDescriptor.Beams[beamId].Translate(smoothedVector, Space.Self);
                relativeDistanceBeam[beamId] = Normalize(craneDescriptor.Beams[beamId].localPosition.z, minBeamPosition, maxBeamPosition);
            }
            else
            {
                relativeDistanceBeam[beamId] = 0;
                // Mirrors extension: the index stops at beam 0.
                beamId = Mathf.Clamp(beamId - 1, 0, craneDescriptor.Beams.Length - 1);
            }
        }
    }

    public void UpdateCraneRotation(float inputValue)
    {
        // Releasing the input after a nonzero value with the brake off coasts instead of stopping.
        // Any other input, including zero with the brake on, turns directly and restarts the coast
        // timer.
        if (inputValue == 0 && LastValue != 0 && !brake)
        {
            DeselerateCraneRotation();
        }
        else
        {
            LastValue = inputValue;
            time = 0;
            float resultAcceleration = craneRotationAcceleration * inputValue;
            var smoothedVector = new Vector3(0, resultAcceleration, 0);

            craneDescriptor.Body.Rotate(smoothedVector, Space.Self);
        }
    }

    private void DeselerateCraneRotation()
    {
        time += Time.deltaTime;
        // Speed falls linearly with t = time / 10; with LastValue 1, after 0.5 s it is 0.95 of the
        // full rate. The coast ends and the state resets once time reaches 1.
        float resultAcceleration = Mathf.Lerp(LastValue, 0, time / 10) * craneRotationAcceleration;
        var smoothedVector = new Vector3(0, resultAcceleration, 0);
        craneDescriptor.Body.Rotate(smoothedVector, Space.Self);
        if (time >= 1)
        {
            LastValue = 0;
            time = 0;
        }
    }

    public float Normalize(float valor, float min, float max)
    {
        return Mathf.Clamp01((valor - min) / (max - min));
    }

    public float Scale(float valor, float min, float max, float nuevoMin, float nuevoMax)
    {
        // Unlike Normalize this does not clamp: Scale(1.5, 0, 3, 2, 8) gives 2 + 0.5 * 6 = 5.
        return nuevoMin + (valor - min) / (max - min) * (nuevoMax - nuevoMin);
    }

    void Update()
    {
        // Three beams at 1, 0.5 and 0 sum to 1.5 of 3, so the exposed length is halfway between
        // minLength and maxLength.
        distanceExposed = Scale(relativeDistanceBeam.Sum(), 0, relativeDistanceBeam.Length, minLength, maxLength);
        CalculateCableDistance();
    }

    public void CargoAdded(Rigidbody cargo)
    {
        // Drag rises by the cargo's mass, so a default of 2 with a 50 kg load gives 52;
        // CargoReleased restores the defaults instead of subtracting.
        hook.angularDrag = defaultAngularDragHook + cargo.mass;
        hook_point_Rotation.angularDrag = defaultAngularDragHookRotation + cargo.mass;
    }

    public void CargoReleased()
    {
        hook.angularDrag = defaultAngularDragHook;
        hook_point_Rotation.angularDrag = defaultAngularDragHookRotation;
    }

    public void CalculateCableDistance()
    {
        totalDistance = hookDistance + distanceExposed;
    }

    private void UpdateAcceleration()
    {
        float accel = Input.GetAxis("RightTrigger");

        craneDescriptor.MainRB.AddForce(accel * forwardAcceleration * craneDescriptor.MainRB.transform.forward, ForceMode.VelocityChange);

        float deccel = Input.GetAxis("LeftTrigger");

        craneDescriptor.MainRB.AddForce(deccel * forwardAcceleration * craneDescriptor.MainRB.transform.forward, ForceMode.VelocityChange);
    }

    private void UpdateVehicleRotation()
    {
        // Steering applies only while the body's world z velocity exceeds 0.1 in magnitude; the
        // turn is degrees per second times deltaTime.
        if (Mathf.Abs(craneDescriptor.MainRB.velocity.z) > 0.1f)
        {
            float rotationInput = Input.GetAxis("LeftJoyHorizontal");
            float rotationTorque = rotationAcceleration * rotationInput;

            Quaternion rotationToAdd = Quaternion.Euler(new Vector3(0, rotationTorque, 0) * Time.deltaTime);
            craneDescriptor.MainRB.MoveRotation(craneDescriptor.MainRB.rotation * rotationToAdd);
        }
    }
}
