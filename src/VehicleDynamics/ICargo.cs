using System;

namespace VehicleDynamics
{
    public interface ICargo
    {
        /// <summary>The rated payload in kg; 0 for a vehicle that carries none.</summary>
        float Payload { get; }

        event Action OnLoadChanged;

        /// <summary>The current load as a fraction of the payload.</summary>
        float FillLevel();
    }
}
