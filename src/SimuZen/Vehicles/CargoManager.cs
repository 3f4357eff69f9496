using System;
using UnityEngine;
using VehicleDynamics;

namespace SimuZen.Vehicles
{
    /// <summary>
    /// The vehicle's rated payload and current load, both in kg.
    /// </summary>
    public class CargoManager : MonoBehaviour, ICargo
    {
        [SerializeField] private float payload;
        private float load;

        public event Action OnLoadChanged;

        public float Payload => payload;

        public float Load
        {
            get => load;
            set
            {
                load = value;
                OnLoadChanged?.Invoke();
            }
        }

        public float FillLevel() => load / payload;
    }
}
