// Simulated instrument: measures the current angles and the slope distance to the wall around the site.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.TotalStation.Observations;
    using Brimeto.Ssi.Sensors;

    /// <summary>
    /// The instrument stands in the middle of a site walled at 30 m horizontal distance; each
    /// distance adds the constant of the target set. One observation takes 0.5 s (0.2 s fast);
    /// the distance meter reaches 2 mm (5 mm fast), and averaging n observations divides that by √n.
    /// </summary>
    public class SimulatedMeasurement : ISsiMeasurement
    {
        private const double WallDistance = 30.0;

        private static readonly MeasurementType Standard = new MeasurementType("Standard");
        private static readonly MeasurementType Fast = new MeasurementType("Fast");
        private static readonly MeasurementMode Single = new MeasurementMode("Single");
        private static readonly MeasurementMode Averaged = new MeasurementMode("Averaged (3)");

        private readonly SimulatedInstrument _instrument;
        private ManualResetEvent _cancel = new ManualResetEvent(false);

        public SimulatedMeasurement(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public IList<MeasurementType> ListSupportedMeasurementTypes() => new[] { Standard, Fast };

        public IList<MeasurementParameterType> ListSupportedMeasurementParameterTypes(MeasurementType measurementType)
        {
            return measurementType == Standard ? new[] { MeasurementParameterType.StandardDeviation, MeasurementParameterType.Mode } : new MeasurementParameterType[0];
        }

        public IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType parameterType)
        {
            return parameterType == MeasurementParameterType.StandardDeviation ? new Precision() : (IMeasurementParameter)new ModeParameter();
        }

        public IAsyncResult BeginMeasure(MeasurementSettings settings, AsyncCallback callback)
        {
            var cancel = _cancel = new ManualResetEvent(false);
            return AsyncOperation.Run(() => Measure(settings, cancel), callback);
        }

        public IObservationContainer EndMeasure(IAsyncResult asyncResult) => AsyncOperation.End<IObservationContainer>(asyncResult);

        public IAsyncResult BeginCancelMeasure(AsyncCallback callback) => AsyncOperation.Run(() => _cancel.Set(), callback);

        public void EndCancelMeasure(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        private IObservationContainer Measure(MeasurementSettings settings, WaitHandle cancel)
        {
            bool fast = settings.MeasurementType == Fast;
            var mode = settings.Parameters.OfType<IMeasurementParameterMode>().Select(p => p.Mode).FirstOrDefault();
            int count = mode == Averaged ? 3 : 1;
            var container = new Container();
            for (int i = 0; i < count; i++)
            {
                if (cancel.WaitOne(fast ? 200 : 500))
                {
                    throw new OperationCanceledException("The measurement was stopped.");
                }
                lock (_instrument.Sync)
                {
                    double va = _instrument.VerticalAngle;
                    container.Observations.Add(new Observation(_instrument.HorizontalAngle, va, WallDistance / Math.Max(Math.Abs(Math.Sin(va)), 0.01) + _instrument.Target.PrismConstant));
                }
            }
            double reached = (fast ? 0.005 : 0.002) / Math.Sqrt(count);
            var precision = settings.Parameters.OfType<IMeasurementParameterDistancePrecision>().FirstOrDefault();
            if (precision != null && precision.StandardDeviation < reached)
            {
                throw new InvalidMeasurementException(container, true, false, false);
            }
            return container;
        }

        private class Precision : IMeasurementParameterDistancePrecision
        {
            public double StandardDeviation { get; set; } = 0.003;

            public double StandardDeviationMinLimit => 0.0005;

            public double StandardDeviationMaxLimit => 0.05;
        }

        private class ModeParameter : IMeasurementParameterMode
        {
            public MeasurementMode Mode { get; set; } = Single;

            public IList<MeasurementMode> ListSupportedMeasurementModes() => new[] { Single, Averaged };
        }

        private class Container : IObservationContainer
        {
            public IList<IObservation> Observations { get; } = new List<IObservation>();
        }

        private class Observation : IObservation
        {
            public Observation(double horizontalAngle, double verticalAngle, double slopeDistance)
            {
                HorizontalAngle = horizontalAngle;
                VerticalAngle = verticalAngle;
                SlopeDistance = slopeDistance;
            }

            public double HorizontalAngle { get; }

            public double VerticalAngle { get; }

            public double SlopeDistance { get; }
        }
    }
}
