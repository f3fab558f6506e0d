// Stand-in for the instrument SDK: seeding the RTX initialization with a known position.
namespace Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart
{
    using System;

    public enum RtxInitializationState
    {
        NotInitialized,
        ReferencePositionSet,
        Initialized
    }

    public class RtxInitializationStateChangedEventArgs : EventArgs
    {
        public RtxInitializationStateChangedEventArgs(RtxInitializationState state)
        {
            State = state;
        }

        public RtxInitializationState State { get; }
    }

    public interface ISsiRtxQuickStartBeta : ISsiInterface
    {
        RtxInitializationState CurrentState { get; }

        event EventHandler<RtxInitializationStateChangedEventArgs> RtxInitializationStateChanged;

        IAsyncResult BeginInitRtxReferencePosition(Coordinates coordinates, AsyncCallback callback);

        void EndInitRtxReferencePosition(IAsyncResult asyncResult);

        IAsyncResult BeginCompleteInitialization(AsyncCallback callback);

        void EndCompleteInitialization(IAsyncResult asyncResult);
    }
}
