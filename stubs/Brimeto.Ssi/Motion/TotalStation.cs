// Stand-in for the instrument SDK: the total station's face, idle angles and tracking.
namespace Brimeto.Ssi.Interfaces.TotalStation
{
    using System;

    /// <summary>The face the instrument is in, and changing to the other one.</summary>
    public interface ISsiFace : ISsiInterface
    {
        InstrumentFace GetFace();

        IAsyncResult BeginChangeFace(AsyncCallback callback);

        void EndChangeFace(IAsyncResult asyncResult);
    }

    public enum InstrumentFace
    {
        Face1,
        Face2
    }

    /// <summary>The instrument's current angles (radians).</summary>
    public interface ISsiIdleAngles : ISsiInterface
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }
    }

    /// <summary>Following the target, with its state as it changes.</summary>
    public interface ISsiTracking : ISsiInterface
    {
        event EventHandler<TrackingStateChangedEventArgs> TrackingStateChanged;

        TrackingState TrackingState { get; }

        void StartTracking();

        void StopTracking();
    }

    public enum TrackingState
    {
        Stopped,
        Tracking
    }

    public class TrackingStateChangedEventArgs : EventArgs
    {
        public TrackingStateChangedEventArgs(TrackingState trackingState)
        {
            TrackingState = trackingState;
        }

        public TrackingState TrackingState { get; }
    }
}
