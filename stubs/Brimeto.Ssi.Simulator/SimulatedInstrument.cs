// Simulated instrument: the state that the simulated interfaces share, kept in memory.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// The instrument's identity, angles and position. Angles are radians; each interface that
    /// moves the instrument turns it through Turn.
    /// </summary>
    public class SimulatedInstrument
    {
        public const string SerialNumber = "SIM-10042";
        public const string Pin = "1234";
        public const string Name = "Simulated Instrument";

        public readonly object Sync = new object();

        private double _horizontalAngle;
        private double _verticalAngle = Math.PI / 2;

        public double HorizontalAngle
        {
            get { lock (Sync) return _horizontalAngle; }
        }

        public double VerticalAngle
        {
            get { lock (Sync) return _verticalAngle; }
        }

        /// <summary>The simulated position: latitude and longitude in radians, height in metres.</summary>
        public double Latitude { get; } = 47.3769 * Math.PI / 180;

        public double Longitude { get; } = 8.5417 * Math.PI / 180;

        public double Height { get; } = 408.0;

        /// <summary>The target it measures to, as SimulatedTargets sets it; its constant is added to each distance.</summary>
        public ITarget Target { get; set; }

        /// <summary>The optical collimation error, horizontal and vertical, in radians; a completed Collimation Error calibration replaces it.</summary>
        public double CollimationHorizontal { get; set; } = 0.0021 * Math.PI / 180;

        public double CollimationVertical { get; set; } = 0.0035 * Math.PI / 180;

        /// <summary>Whether the tilt compensator corrects the angles; on when the instrument starts.</summary>
        public bool CompensatorOn { get; set; } = true;

        /// <summary>Turns to the angles given, each brought into [0, 2π).</summary>
        public void Turn(double horizontalAngle, double verticalAngle)
        {
            lock (Sync)
            {
                _horizontalAngle = Normalize(horizontalAngle);
                _verticalAngle = Normalize(verticalAngle);
            }
        }

        public static double Normalize(double angle)
        {
            double full = 2 * Math.PI;
            angle %= full;
            return angle < 0 ? angle + full : angle;
        }
    }
}
