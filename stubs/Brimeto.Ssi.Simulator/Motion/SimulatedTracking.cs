// Simulated instrument: tracking, started and stopped, with its state reported from a worker thread.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.TotalStation;

    public class SimulatedTracking : ISsiTracking
    {
        private volatile TrackingState _state;

        public SimulatedTracking(SimulatedInstrument instrument)
        {
        }

        public event EventHandler<TrackingStateChangedEventArgs> TrackingStateChanged;

        public TrackingState TrackingState => _state;

        public void StartTracking() => SetState(TrackingState.Tracking);

        public void StopTracking() => SetState(TrackingState.Stopped);

        private void SetState(TrackingState state)
        {
            if (_state == state)
            {
                return;
            }
            _state = state;
            // Reports the state as it is when the worker runs, so the last report is the current state.
            ThreadPool.QueueUserWorkItem(_ => TrackingStateChanged?.Invoke(this, new TrackingStateChangedEventArgs(_state)));
        }
    }
}
