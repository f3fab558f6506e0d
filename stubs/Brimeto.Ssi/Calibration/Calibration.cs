// Stand-in for the instrument SDK: the calibrations an instrument runs, step by step.
namespace Brimeto.Ssi.Interfaces.Calibration
{
    using System;
    using System.Collections.Generic;

    /// <summary>The calibrations of an instrument; at most one runs at a time.</summary>
    public interface ISsiCalibration : ISsiInterface
    {
        /// <summary>Raised when a run starts (its type) and when it ends (None).</summary>
        event EventHandler<CalibrationTypeEventArgs> ActiveCalibrationTypeChanged;

        CalibrationType ActiveCalibrationType { get; }

        bool HasCalibration(CalibrationType type);

        CalibrationContainer GetCalibration(CalibrationType type);
    }

    /// <summary>A kind of calibration; the total-station kinds are in CalibrationTypeTotalStation.</summary>
    public class CalibrationType
    {
        public static readonly CalibrationType None = new CalibrationType("None");
        public static readonly CalibrationType TiltSensorCalibration = new CalibrationType("Tilt Sensor");
        public static readonly CalibrationType MagnetometerCalibration = new CalibrationType("Magnetometer");
        public static readonly CalibrationType MagnetometerAlignment = new CalibrationType("Magnetometer Alignment");

        private readonly string _name;

        internal CalibrationType(string name)
        {
            _name = name;
        }

        public override string ToString() => _name;
    }

    public class CalibrationTypeEventArgs : EventArgs
    {
        public CalibrationTypeEventArgs(CalibrationType calibrationType)
        {
            CalibrationType = calibrationType;
        }

        public CalibrationType CalibrationType { get; }
    }

    /// <summary>One calibration: its steps, requirements and parameters, and its run.</summary>
    public abstract class CalibrationContainer
    {
        public abstract CalibrationType Type { get; }

        /// <summary>The steps, in the order the run goes through them.</summary>
        public abstract IList<ICalibrationStep> Steps { get; }

        public abstract bool IsSupported(CalibrationParameterType parameterType);

        public abstract T CreateParameter<T>(CalibrationParameterType parameterType) where T : ICalibrationParameter;

        public abstract IList<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes();

        public abstract T GetCalibrationRequirement<T>(CalibrationRequirementType requirementType);

        /// <summary>Runs the steps in order; the run ends when the result is confirmed or any step is cancelled.</summary>
        public abstract IAsyncResult BeginRunCalibration(ICalibrationParameter[] parameters, AsyncCallback callback);

        /// <summary>Throws when the run was cancelled or failed.</summary>
        public abstract void EndRunCalibration(IAsyncResult asyncResult);
    }

    /// <summary>A kind of requirement; the total-station kinds are in CalibrationRequirementTypeTotalstation.</summary>
    public class CalibrationRequirementType
    {
        internal CalibrationRequirementType()
        {
        }
    }

    public enum CalibrationParameterType
    {
        IgnoreWarning
    }

    public interface ICalibrationParameter
    {
    }

    /// <summary>When set, result values beyond the instrument's limit don't fail the run.</summary>
    public interface ICalibrationParameterIgnoreWarning : ICalibrationParameter
    {
        bool Ignore { get; set; }
    }

    public enum CalibrationStepType
    {
        Automatic,
        Manual,
        Result
    }

    public enum CalibrationState
    {
        Pending,
        Running,
        WaitingForConfirm,
        Completed,
        Cancelled,
        Failed
    }

    public class CalibrationStateChangedEventArgs : EventArgs
    {
        public CalibrationStateChangedEventArgs(CalibrationState state)
        {
            State = state;
        }

        public CalibrationState State { get; }
    }

    /// <summary>One step of a calibration. Confirm goes on from a step that waits for it; Cancel ends the run.</summary>
    public interface ICalibrationStep
    {
        event EventHandler<CalibrationStateChangedEventArgs> StateChanged;

        CalibrationStepType Type { get; }

        CalibrationState State { get; }

        void Confirm();

        void Cancel();
    }

    public enum CalibrationAutomaticAction
    {
        MeasureAngles,
        ChangeFace
    }

    public enum CalibrationManualAction
    {
        LevelInstrument,
        AimAtTarget
    }

    /// <summary>A step the instrument does by itself.</summary>
    public interface ICalibrationStepAutomatic : ICalibrationStep
    {
        CalibrationAutomaticAction AutomaticAction { get; }
    }

    /// <summary>A step the user does, then confirms.</summary>
    public interface ICalibrationStepManual : ICalibrationStep
    {
        CalibrationManualAction ManualAction { get; }
    }

    /// <summary>The last step: the values computed (angles, radians), shown for the user to confirm.</summary>
    public interface ICalibrationStepResult : ICalibrationStep
    {
        IDictionary<string, double> Values { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.Calibration
{
    using Brimeto.Ssi.Interfaces.Calibration;

    /// <summary>The calibration kinds of a total station.</summary>
    public static class CalibrationTypeTotalStation
    {
        public static readonly CalibrationType Compensator = new CalibrationType("Compensator");
        public static readonly CalibrationType CollimationError = new CalibrationType("Collimation Error");
        public static readonly CalibrationType TrunnionAxisError = new CalibrationType("Trunnion Axis Error");
        public static readonly CalibrationType Autolock = new CalibrationType("Autolock");
        public static readonly CalibrationType AutolockAutomatic = new CalibrationType("Autolock Automatic");
        public static readonly CalibrationType GreenHighPowerLaser = new CalibrationType("Green High Power Laser");
    }

    /// <summary>The requirement kinds of a total station's calibrations.</summary>
    public static class CalibrationRequirementTypeTotalstation
    {
        public static readonly CalibrationRequirementType SlopeDistance = new CalibrationRequirementType();
        public static readonly CalibrationRequirementType VerticalAngle = new CalibrationRequirementType();
    }

    /// <summary>The range of slope distance (metres) the target must lie in.</summary>
    public interface ICalibrationRequirementSlopeDistance
    {
        double SlopeDistanceMin { get; }

        double SlopeDistanceMax { get; }
    }

    /// <summary>The range of vertical angle (radians) the target must lie in.</summary>
    public interface ICalibrationRequirementVerticalAngle
    {
        double VerticalAngleMin { get; }

        double VerticalAngleMax { get; }
    }
}
