/*
 * Stores the automatic gear selection, which starts in P; GetAutomaticMode returns whatever
 * SetAutomaticMode last stored, and any mode can be set from any other.
 */
namespace VehicleDynamics.ComponentBasedModel
{
    public enum GearboxAutomaticGear { P, R, N, D }

    public interface IGearbox
    {
        GearboxAutomaticGear GetAutomaticMode();
    }

    /// <summary>
    /// Holds the automatic mode the driver's selector chose.
    /// </summary>
    public class Gearbox : BaseVehicleComponent, IGearbox
    {
        private GearboxAutomaticGear automaticMode = GearboxAutomaticGear.P;

        public GearboxAutomaticGear GetAutomaticMode() => automaticMode;

        public void SetAutomaticMode(GearboxAutomaticGear mode) => automaticMode = mode;
    }
}
