// Simulated instrument: the GNSS receiver reports the simulated position about once a second.
namespace Brimeto.Ssi.Simulator.Gnss
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.Gnss;
    using Brimeto.Ssi.Interfaces.Gnss.Positioning;

    public class SimulatedPositioning : ISsiPositioning, IDisposable
    {
        private readonly SimulatedInstrument _instrument;
        private readonly Timer _timer;

        public SimulatedPositioning(SimulatedInstrument instrument)
        {
            _instrument = instrument;
            _timer = new Timer(_ => Report(), null, 1000, 1000);
        }

        public event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;

        public void Dispose() => _timer.Dispose();

        private void Report()
        {
            var position = new CoordinateObservation(new Coordinates(_instrument.Latitude, _instrument.Longitude, _instrument.Height));
            var observations = new Dictionary<ObservationType, object> { { ObservationType.Coordinate, position } };
            NewPositioningObservations?.Invoke(this, new PositioningObservationEventArgs(new PositioningObservations(observations)));
        }

        private class CoordinateObservation : ICoordinateObservation
        {
            public CoordinateObservation(Coordinates coordinates) => Coordinates = coordinates;

            public Coordinates Coordinates { get; }
        }
    }
}
