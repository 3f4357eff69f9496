using System;
using System.Collections.Generic;
using SimuZen.Vehicles;

namespace VehicleDynamics
{
    /// <summary>
    /// The vehicles of the simulation, the first being the main one.
    /// </summary>
    public interface IVehicleService : IEnumerable<IUserVehicle>
    {
        IUserVehicle MainVehicle { get; }

        void SubscribeVehicleReady(Action onVehicleReady);
    }
}
