// Simulated instrument: its calibrations, each run step by step on a worker thread from the instrument's angles.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Brimeto.Ssi.Components.Core.Formats;
    using Brimeto.Ssi.Interfaces.Calibration;
    using Brimeto.Ssi.Interfaces.TotalStation.Calibration;
    using Brimeto.Ssi.Sensors;

    public class SimulatedCalibration : ISsiCalibration, IDisposable
    {
        private readonly Dictionary<CalibrationType, SimulatedCalibrationRun> _calibrations;
        private CalibrationType _active = CalibrationType.None;

        public SimulatedCalibration(SimulatedInstrument instrument)
        {
            var compensator = new SimulatedCalibrationRun(this, instrument, CalibrationTypeTotalStation.Compensator, "Longitudinal index", "Transversal index",
                CalibrationManualAction.LevelInstrument, CalibrationAutomaticAction.MeasureAngles, CalibrationAutomaticAction.ChangeFace,
                CalibrationAutomaticAction.MeasureAngles, CalibrationAutomaticAction.ChangeFace);
            var collimation = new SimulatedCalibrationRun(this, instrument, CalibrationTypeTotalStation.CollimationError, "V index", "Hz collimation",
                CalibrationManualAction.AimAtTarget, CalibrationAutomaticAction.MeasureAngles, CalibrationAutomaticAction.ChangeFace,
                CalibrationManualAction.AimAtTarget, CalibrationAutomaticAction.MeasureAngles, CalibrationAutomaticAction.ChangeFace);
            collimation.Requirements[CalibrationRequirementTypeTotalstation.SlopeDistance] = new SlopeDistanceRequirement { SlopeDistanceMin = 20, SlopeDistanceMax = 300 };
            collimation.Requirements[CalibrationRequirementTypeTotalstation.VerticalAngle] = new VerticalAngleRequirement { VerticalAngleMin = 70 * Math.PI / 180, VerticalAngleMax = 110 * Math.PI / 180 };
            _calibrations = new[] { compensator, collimation }.ToDictionary(c => c.Type);
        }

        public event EventHandler<CalibrationTypeEventArgs> ActiveCalibrationTypeChanged;

        public CalibrationType ActiveCalibrationType => _active;

        public bool HasCalibration(CalibrationType type) => _calibrations.ContainsKey(type);

        public CalibrationContainer GetCalibration(CalibrationType type) => _calibrations[type];

        public void Dispose()
        {
            foreach (var calibration in _calibrations.Values)
            {
                calibration.Cancel();
            }
        }

        /// <summary>Makes the type the active one; refused while another run is active.</summary>
        internal void SetActive(CalibrationType type)
        {
            lock (_calibrations)
            {
                if (type != CalibrationType.None && _active != CalibrationType.None)
                {
                    throw new InvalidOperationException("The " + _active + " calibration is running.");
                }
                _active = type;
            }
            ActiveCalibrationTypeChanged?.Invoke(this, new CalibrationTypeEventArgs(type));
        }

        private class SlopeDistanceRequirement : ICalibrationRequirementSlopeDistance
        {
            public double SlopeDistanceMin { get; set; }

            public double SlopeDistanceMax { get; set; }
        }

        private class VerticalAngleRequirement : ICalibrationRequirementVerticalAngle
        {
            public double VerticalAngleMin { get; set; }

            public double VerticalAngleMax { get; set; }
        }
    }

    /// <summary>
    /// One calibration. It measures the angles in both faces and computes the vertical index
    /// ((VA1 + VA2 − 360°) / 2) and the horizontal error ((HA1 + 180° − HA2) / 2) from them.
    /// </summary>
    internal class SimulatedCalibrationRun : CalibrationContainer
    {
        private const double WarningLimit = Math.PI / 360;

        private readonly SimulatedCalibration _owner;
        private readonly SimulatedInstrument _instrument;
        private readonly string[] _resultNames;
        private readonly List<ICalibrationStep> _steps = new List<ICalibrationStep>();
        private readonly object _sync = new object();
        private bool _running;
        private bool _cancelled;
        private Step _waiting;

        public SimulatedCalibrationRun(SimulatedCalibration owner, SimulatedInstrument instrument, CalibrationType type, string verticalName, string horizontalName, params object[] actions)
        {
            _owner = owner;
            _instrument = instrument;
            _resultNames = new[] { verticalName, horizontalName };
            Type = type;
            foreach (var action in actions)
            {
                _steps.Add(action is CalibrationManualAction manual ? (Step)new ManualStep(this, manual) : new AutomaticStep(this, (CalibrationAutomaticAction)action));
            }
            _steps.Add(new ResultStep(this));
        }

        public Dictionary<CalibrationRequirementType, object> Requirements { get; } = new Dictionary<CalibrationRequirementType, object>();

        public override CalibrationType Type { get; }

        public override IList<ICalibrationStep> Steps => _steps;

        public override bool IsSupported(CalibrationParameterType parameterType) => parameterType == CalibrationParameterType.IgnoreWarning;

        public override T CreateParameter<T>(CalibrationParameterType parameterType) => (T)(ICalibrationParameter)new IgnoreWarningParameter();

        public override IList<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes() => Requirements.Keys.ToList();

        public override T GetCalibrationRequirement<T>(CalibrationRequirementType requirementType) => (T)Requirements[requirementType];

        public override IAsyncResult BeginRunCalibration(ICalibrationParameter[] parameters, AsyncCallback callback)
        {
            bool ignoreWarning = parameters.OfType<ICalibrationParameterIgnoreWarning>().Any(p => p.Ignore);
            return AsyncOperation.Run(() => Run(ignoreWarning), callback);
        }

        public override void EndRunCalibration(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        /// <summary>Ends the run, if one is going on.</summary>
        public void Cancel()
        {
            lock (_sync)
            {
                _cancelled = _running;
                Monitor.PulseAll(_sync);
            }
        }

        private void Confirm(Step step)
        {
            lock (_sync)
            {
                if (_waiting == step)
                {
                    _waiting = null;
                    Monitor.PulseAll(_sync);
                }
            }
        }

        private void Run(bool ignoreWarning)
        {
            _owner.SetActive(Type);
            try
            {
                lock (_sync)
                {
                    _running = true;
                    _cancelled = false;
                }
                foreach (Step step in _steps)
                {
                    if (step is ResultStep result)
                    {
                        result.Values = new Dictionary<string, double>();
                    }
                    step.SetState(CalibrationState.Pending);
                }
                var angles = new List<double[]>();
                foreach (Step step in _steps)
                {
                    try
                    {
                        Execute(step, angles, ignoreWarning);
                        step.SetState(CalibrationState.Completed);
                    }
                    catch (OperationCanceledException)
                    {
                        step.SetState(CalibrationState.Cancelled);
                        throw;
                    }
                    catch
                    {
                        step.SetState(CalibrationState.Failed);
                        throw;
                    }
                }
            }
            finally
            {
                lock (_sync)
                {
                    _running = false;
                    _waiting = null;
                }
                _owner.SetActive(CalibrationType.None);
            }
        }

        private void Execute(Step step, List<double[]> angles, bool ignoreWarning)
        {
            if (step is ManualStep)
            {
                WaitForConfirm(step);
                return;
            }
            if (step is AutomaticStep automatic)
            {
                step.SetState(CalibrationState.Running);
                Wait(300);
                if (automatic.AutomaticAction == CalibrationAutomaticAction.ChangeFace)
                {
                    lock (_instrument.Sync)
                    {
                        _instrument.Turn(_instrument.HorizontalAngle + Math.PI, 2 * Math.PI - _instrument.VerticalAngle);
                    }
                    return;
                }
                angles.Add(new[] { _instrument.HorizontalAngle, _instrument.VerticalAngle });
                if (angles.Count == 1 && Requirements.TryGetValue(CalibrationRequirementTypeTotalstation.VerticalAngle, out object requirement))
                {
                    var range = (ICalibrationRequirementVerticalAngle)requirement;
                    if (angles[0][1] < range.VerticalAngleMin || angles[0][1] > range.VerticalAngleMax)
                    {
                        throw new InvalidOperationException("The vertical angle " + Units.Angles.Format(angles[0][1]) + " is outside the requirement.");
                    }
                }
                return;
            }
            double horizontal = SimulatedInstrument.Normalize(angles[0][0] + Math.PI - angles[1][0]);
            var values = new Dictionary<string, double>
            {
                { _resultNames[0], (angles[0][1] + angles[1][1] - 2 * Math.PI) / 2 },
                { _resultNames[1], (horizontal > Math.PI ? horizontal - 2 * Math.PI : horizontal) / 2 },
            };
            ((ResultStep)step).Values = values;
            var beyond = values.FirstOrDefault(v => Math.Abs(v.Value) > WarningLimit);
            if (beyond.Key != null && !ignoreWarning)
            {
                throw new InvalidOperationException(beyond.Key + " " + Units.Angles.Format(beyond.Value) + " is beyond the limit of " + Units.Angles.Format(WarningLimit) + ".");
            }
            WaitForConfirm(step);
            if (Type == CalibrationTypeTotalStation.CollimationError)
            {
                _instrument.CollimationHorizontal = values[_resultNames[1]];
                _instrument.CollimationVertical = values[_resultNames[0]];
            }
        }

        private void WaitForConfirm(Step step)
        {
            lock (_sync)
            {
                _waiting = step;
            }
            step.SetState(CalibrationState.WaitingForConfirm);
            lock (_sync)
            {
                while (_waiting == step && !_cancelled)
                {
                    Monitor.Wait(_sync);
                }
            }
            Wait(0);
        }

        /// <summary>Waits the time given, and throws if the run is or gets cancelled meanwhile.</summary>
        private void Wait(int milliseconds)
        {
            lock (_sync)
            {
                if (!_cancelled)
                {
                    Monitor.Wait(_sync, milliseconds);
                }
                if (_cancelled)
                {
                    throw new OperationCanceledException("The " + Type + " calibration was cancelled.");
                }
            }
        }

        private class Step : ICalibrationStep
        {
            private readonly SimulatedCalibrationRun _run;

            protected Step(SimulatedCalibrationRun run, CalibrationStepType type)
            {
                _run = run;
                Type = type;
            }

            public event EventHandler<CalibrationStateChangedEventArgs> StateChanged;

            public CalibrationStepType Type { get; }

            public CalibrationState State { get; private set; }

            public void Confirm() => _run.Confirm(this);

            public void Cancel() => _run.Cancel();

            public void SetState(CalibrationState state)
            {
                State = state;
                StateChanged?.Invoke(this, new CalibrationStateChangedEventArgs(state));
            }
        }

        private class AutomaticStep : Step, ICalibrationStepAutomatic
        {
            public AutomaticStep(SimulatedCalibrationRun run, CalibrationAutomaticAction action) : base(run, CalibrationStepType.Automatic)
            {
                AutomaticAction = action;
            }

            public CalibrationAutomaticAction AutomaticAction { get; }
        }

        private class ManualStep : Step, ICalibrationStepManual
        {
            public ManualStep(SimulatedCalibrationRun run, CalibrationManualAction action) : base(run, CalibrationStepType.Manual)
            {
                ManualAction = action;
            }

            public CalibrationManualAction ManualAction { get; }
        }

        private class ResultStep : Step, ICalibrationStepResult
        {
            public ResultStep(SimulatedCalibrationRun run) : base(run, CalibrationStepType.Result)
            {
            }

            public IDictionary<string, double> Values { get; set; } = new Dictionary<string, double>();
        }

        private class IgnoreWarningParameter : ICalibrationParameterIgnoreWarning
        {
            public bool Ignore { get; set; }
        }
    }
}
