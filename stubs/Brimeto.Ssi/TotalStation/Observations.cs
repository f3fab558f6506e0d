// Stand-in for the instrument SDK: measuring angles and slope distance with a total station.
namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    using System;
    using System.Collections.Generic;

    /// <summary>Measures the angles and the slope distance where the instrument points.</summary>
    public interface ISsiMeasurement : ISsiInterface
    {
        IList<MeasurementType> ListSupportedMeasurementTypes();

        IList<MeasurementParameterType> ListSupportedMeasurementParameterTypes(MeasurementType measurementType);

        IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType parameterType);

        IAsyncResult BeginMeasure(MeasurementSettings settings, AsyncCallback callback);

        /// <summary>Throws InvalidMeasurementException when the measurement was made but isn't valid.</summary>
        IObservationContainer EndMeasure(IAsyncResult asyncResult);

        IAsyncResult BeginCancelMeasure(AsyncCallback callback);

        void EndCancelMeasure(IAsyncResult asyncResult);
    }

    /// <summary>A kind of measurement the instrument offers.</summary>
    public class MeasurementType
    {
        public MeasurementType(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>A measuring mode of the distance meter.</summary>
    public class MeasurementMode
    {
        public MeasurementMode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }

    public enum MeasurementParameterType
    {
        StandardDeviation,
        Mode
    }

    public interface IMeasurementParameter
    {
    }

    /// <summary>The standard deviation (metres) the distance must reach.</summary>
    public interface IMeasurementParameterDistancePrecision : IMeasurementParameter
    {
        double StandardDeviation { get; set; }

        double StandardDeviationMinLimit { get; }

        double StandardDeviationMaxLimit { get; }
    }

    public interface IMeasurementParameterMode : IMeasurementParameter
    {
        MeasurementMode Mode { get; set; }

        IList<MeasurementMode> ListSupportedMeasurementModes();
    }

    /// <summary>What to measure: the type, and parameters that replace the instrument's defaults.</summary>
    public class MeasurementSettings
    {
        public MeasurementSettings(MeasurementType measurementType)
            : this(measurementType, new IMeasurementParameter[0])
        {
        }

        public MeasurementSettings(MeasurementType measurementType, IList<IMeasurementParameter> parameters)
        {
            MeasurementType = measurementType;
            Parameters = parameters;
        }

        public MeasurementType MeasurementType { get; }

        public IList<IMeasurementParameter> Parameters { get; }
    }

    /// <summary>The observations of one measurement.</summary>
    public interface IObservationContainer
    {
        IList<IObservation> Observations { get; }
    }

    /// <summary>Angles in radians, slope distance in metres.</summary>
    public interface IObservation
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }

        double SlopeDistance { get; }
    }

    /// <summary>A measurement that was made but isn't valid; it still carries its observations.</summary>
    public class InvalidMeasurementException : Exception
    {
        public InvalidMeasurementException(IObservationContainer measurement, bool isStdDevNotReached, bool isTiltOutOfRange, bool isWrongTargetDistance)
            : base("The measurement is invalid.")
        {
            Measurement = measurement;
            IsStdDevNotReached = isStdDevNotReached;
            IsTiltOutOfRange = isTiltOutOfRange;
            IsWrongTargetDistance = isWrongTargetDistance;
        }

        public IObservationContainer Measurement { get; }

        public bool IsStdDevNotReached { get; }

        public bool IsTiltOutOfRange { get; }

        public bool IsWrongTargetDistance { get; }
    }
}
