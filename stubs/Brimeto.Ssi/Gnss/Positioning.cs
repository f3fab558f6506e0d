// Stand-in for the instrument SDK: the positions a GNSS receiver reports.
namespace Brimeto.Ssi.Interfaces.Gnss.Positioning
{
    using System;
    using System.Collections.Generic;

    /// <summary>Reports each new position as it is computed.</summary>
    public interface ISsiPositioning : ISsiInterface
    {
        event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;
    }

    public enum ObservationType
    {
        Coordinate
    }

    public interface ICoordinateObservation
    {
        Coordinates Coordinates { get; }
    }

    /// <summary>The observations of one epoch, by type.</summary>
    public class PositioningObservations
    {
        private readonly IDictionary<ObservationType, object> _observations;

        public PositioningObservations(IDictionary<ObservationType, object> observations)
        {
            _observations = observations;
        }

        public bool HasObservation<T>(ObservationType type)
        {
            return _observations.TryGetValue(type, out object observation) && observation is T;
        }

        public T GetObservation<T>(ObservationType type)
        {
            return (T)_observations[type];
        }
    }

    public class PositioningObservationEventArgs : EventArgs
    {
        private readonly PositioningObservations _observations;

        public PositioningObservationEventArgs(PositioningObservations observations)
        {
            _observations = observations;
        }

        public PositioningObservations GetObservations()
        {
            return _observations;
        }
    }
}
