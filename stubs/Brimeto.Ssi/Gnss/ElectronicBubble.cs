// Stand-in for the instrument SDK: the electronic bubble of a GNSS receiver.
namespace Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble
{
    using System;

    public interface ISsiElectronicBubbleBeta : ISsiInterface
    {
        /// <summary>Raised with each new reading of the bubble.</summary>
        event EventHandler<ElectronicBubbleEventArgs> ElectronicBubbleChanged;
    }

    /// <summary>The bubble's tilt in radians along the receiver's X and Y axes.</summary>
    public class ElectronicBubbleEventArgs : EventArgs
    {
        public ElectronicBubbleEventArgs(double tiltX, double tiltY)
        {
            TiltX = tiltX;
            TiltY = tiltY;
        }

        public double TiltX { get; }

        public double TiltY { get; }
    }
}
