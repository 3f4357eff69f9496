/*
 * Holds the instructor-mode flag given to the constructor and returns it unchanged from
 * IsInstructorMode; the field is readonly, so the mode cannot change afterwards.
 */
namespace SimuZen.SimulatorModes
{
    public interface ISimulatorModes
    {
        bool IsInstructorMode();
    }

    /// <summary>
    /// The mode the simulator was started in.
    /// </summary>
    public class SimulatorModesService : ISimulatorModes
    {
        private readonly bool instructorMode;

        public SimulatorModesService(bool instructorMode)
        {
            this.instructorMode = instructorMode;
        }

        public bool IsInstructorMode() => instructorMode;
    }
}
