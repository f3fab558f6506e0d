// Stand-in for the instrument SDK: the corrections a total station applies to what it measures.
namespace Brimeto.Ssi.Interfaces.TotalStation.Corrections
{
    /// <summary>The angular errors the instrument corrects its angles by.</summary>
    public interface ISsiCorrectionValues : ISsiInterface
    {
        /// <summary>The error of the type asked for; null when the instrument applies none.</summary>
        T GetError<T>() where T : class;
    }

    /// <summary>Collimation error of the telescope's line of sight, in radians.</summary>
    public interface IOpticalCollimationError
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }
    }

    /// <summary>Tilt of the trunnion axis against the vertical axis' normal, in radians.</summary>
    public interface ITrunnionAxisError
    {
        double Angle { get; }
    }

    /// <summary>Collimation error of the tracker's axis, in radians.</summary>
    public interface ITrackerCollimationError
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }
    }

    /// <summary>The atmospheric PPM correction the instrument applies to its distances.</summary>
    public interface ISsiPpmCorrectionParameter : ISsiInterface
    {
        double Ppm { get; set; }
    }

    /// <summary>The air pressure, in hPa, the instrument corrects its distances for.</summary>
    public interface ISsiPressure : ISsiInterface
    {
        double Pressure { get; set; }
    }
}
