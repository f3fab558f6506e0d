// Simulated instrument: RTX quick start, seeded with a reference position and then completed.
namespace Brimeto.Ssi.Simulator.Gnss
{
    using System;
    using Brimeto.Ssi.Interfaces.Gnss;
    using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;
    using Brimeto.Ssi.Sensors;

    public class SimulatedRtxQuickStart : ISsiRtxQuickStartBeta
    {
        private Coordinates _reference;

        public SimulatedRtxQuickStart(SimulatedInstrument instrument)
        {
        }

        public RtxInitializationState CurrentState { get; private set; }

        public event EventHandler<RtxInitializationStateChangedEventArgs> RtxInitializationStateChanged;

        public IAsyncResult BeginInitRtxReferencePosition(Coordinates coordinates, AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                if (Math.Abs(coordinates.Latitude) > Math.PI / 2)
                {
                    throw new ArgumentException("The latitude lies outside ±90°.");
                }
                if (Math.Abs(coordinates.Longitude) > Math.PI)
                {
                    throw new ArgumentException("The longitude lies outside ±180°.");
                }
                _reference = coordinates;
                SetState(RtxInitializationState.ReferencePositionSet);
            }, callback);
        }

        public void EndInitRtxReferencePosition(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        public IAsyncResult BeginCompleteInitialization(AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                if (_reference == null)
                {
                    throw new InvalidOperationException("No reference position is set.");
                }
                SetState(RtxInitializationState.Initialized);
            }, callback);
        }

        public void EndCompleteInitialization(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        private void SetState(RtxInitializationState state)
        {
            CurrentState = state;
            RtxInitializationStateChanged?.Invoke(this, new RtxInitializationStateChangedEventArgs(state));
        }
    }
}
