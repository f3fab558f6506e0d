// Simulated instrument: its settings (PPM, pressure, track light, reticle, compensator) and the corrections it applies.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using Brimeto.Ssi.Interfaces.Tilt;
    using Brimeto.Ssi.Interfaces.TotalStation;
    using Brimeto.Ssi.Interfaces.TotalStation.Corrections;

    public class SimulatedPpmCorrectionParameter : ISsiPpmCorrectionParameter
    {
        public SimulatedPpmCorrectionParameter(SimulatedInstrument instrument)
        {
        }

        public double Ppm { get; set; }
    }

    public class SimulatedPressure : ISsiPressure
    {
        public SimulatedPressure(SimulatedInstrument instrument)
        {
        }

        public double Pressure { get; set; } = 1013.25;
    }

    public class SimulatedTrackLight : ISsiTrackLight
    {
        public SimulatedTrackLight(SimulatedInstrument instrument)
        {
        }

        public bool Enabled { get; set; }
    }

    public class SimulatedReticle : ISsiReticle
    {
        public SimulatedReticle(SimulatedInstrument instrument)
        {
        }

        public bool Enabled { get; set; }
    }

    public class SimulatedTiltCompensator : ISsiTiltCompensator
    {
        private readonly SimulatedInstrument _instrument;

        public SimulatedTiltCompensator(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public bool Enabled
        {
            get { return _instrument.CompensatorOn; }
            set { _instrument.CompensatorOn = value; }
        }
    }

    /// <summary>
    /// The errors of this unit's axes, as its calibration record holds them. The trunnion axis
    /// error is measured against the compensator's level, so it is applied only while the
    /// compensator is on.
    /// </summary>
    public class SimulatedCorrectionValues : ISsiCorrectionValues
    {
        private const double Degree = Math.PI / 180;
        private readonly SimulatedInstrument _instrument;

        public SimulatedCorrectionValues(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public T GetError<T>() where T : class
        {
            if (typeof(T) == typeof(IOpticalCollimationError))
            {
                return new Collimation { HorizontalAngle = _instrument.CollimationHorizontal, VerticalAngle = _instrument.CollimationVertical } as T;
            }
            if (typeof(T) == typeof(ITrackerCollimationError))
            {
                return new Collimation { HorizontalAngle = 0.0150 * Degree, VerticalAngle = -0.0080 * Degree } as T;
            }
            if (typeof(T) == typeof(ITrunnionAxisError) && _instrument.CompensatorOn)
            {
                return new TrunnionAxis { Angle = 0.0047 * Degree } as T;
            }
            return null;
        }

        private class Collimation : IOpticalCollimationError, ITrackerCollimationError
        {
            public double HorizontalAngle { get; set; }

            public double VerticalAngle { get; set; }
        }

        private class TrunnionAxis : ITrunnionAxisError
        {
            public double Angle { get; set; }
        }
    }
}
