using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimuZen.Vehicles;

namespace VehicleDynamics
{
    public class VehicleService : IVehicleService
    {
        private readonly List<IUserVehicle> vehicles = new List<IUserVehicle>();
        private Action vehicleReady;

        public IUserVehicle MainVehicle => vehicles.FirstOrDefault();

        public void AddVehicle(IUserVehicle vehicle) => vehicles.Add(vehicle);

        public void SubscribeVehicleReady(Action onVehicleReady) => vehicleReady += onVehicleReady;

        /// <summary>Called once the vehicles are added; runs every subscribed action.</summary>
        public void SetVehiclesReady() => vehicleReady?.Invoke();

        public IEnumerator<IUserVehicle> GetEnumerator() => vehicles.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
