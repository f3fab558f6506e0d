// Simulated instrument: the joystick, which turns the instrument at a speed and direction until stopped.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Threading;
    using Brimeto.Ssi.Components.Core.Formats;
    using Brimeto.Ssi.Interfaces.Joystick;

    public class SimulatedJoystick : ISsiJoystick, IDisposable
    {
        private const int PeriodMs = 100;
        private const double MaximumSpeed = Math.PI / 4;

        private readonly SimulatedInstrument _instrument;
        private readonly Timer _timer;
        private double _horizontalSpeed;
        private double _verticalSpeed;
        private TurningState _state;

        public SimulatedJoystick(SimulatedInstrument instrument)
        {
            _instrument = instrument;
            _timer = new Timer(Step);
        }

        public event EventHandler<TurningStateChangedEventArgs> TurningStateChanged;

        public TurningState TurningState
        {
            get { lock (_instrument.Sync) return _state; }
        }

        public IJoystickTurn CreateTurn(JoystickTurnType turnType)
        {
            return turnType == JoystickTurnType.PresetDirection ? new PresetTurn() : (IJoystickTurn)new VariableTurn();
        }

        public void StartJoystick(IJoystickTurn turn)
        {
            double horizontal, vertical;
            if (turn is PresetTurn preset)
            {
                // Right and down make HA and VA grow; a diagonal keeps the speed along it.
                string name = preset.Preset.ToString();
                horizontal = name.Contains("Right") ? 1 : name.Contains("Left") ? -1 : 0;
                vertical = name.Contains("Down") ? 1 : name.Contains("Up") ? -1 : 0;
                double scale = preset.Speed / Math.Sqrt(horizontal * horizontal + vertical * vertical);
                horizontal *= scale;
                vertical *= scale;
            }
            else
            {
                var variable = (VariableTurn)turn;
                horizontal = variable.HorizontalSpeed;
                vertical = variable.VerticalSpeed;
            }
            lock (_instrument.Sync)
            {
                _horizontalSpeed = horizontal;
                _verticalSpeed = vertical;
                _state = TurningState.Turning;
                _timer.Change(PeriodMs, PeriodMs);
            }
            RaiseTurningStateChanged();
        }

        public void StopJoystick()
        {
            lock (_instrument.Sync)
            {
                _state = TurningState.Stopped;
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            RaiseTurningStateChanged();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }

        private void Step(object state)
        {
            lock (_instrument.Sync)
            {
                if (_state == TurningState.Turning)
                {
                    double seconds = PeriodMs / 1000.0;
                    _instrument.Turn(_instrument.HorizontalAngle + _horizontalSpeed * seconds, _instrument.VerticalAngle + _verticalSpeed * seconds);
                }
            }
        }

        /// <summary>Reports the state as it is when the worker runs, so the last report is the current state.</summary>
        private void RaiseTurningStateChanged()
        {
            ThreadPool.QueueUserWorkItem(_ => TurningStateChanged?.Invoke(this, new TurningStateChangedEventArgs(TurningState)));
        }

        private class Turn : IJoystickTurn
        {
            public double MaximumSpeed => SimulatedJoystick.MaximumSpeed;

            protected double Checked(double speed)
            {
                if (Math.Abs(speed) > MaximumSpeed)
                {
                    throw new ArgumentOutOfRangeException(nameof(speed), "The speed is above the maximum of " + Units.Angles.Format(MaximumSpeed) + " per second.");
                }
                return speed;
            }
        }

        private class PresetTurn : Turn, IJoystickTurnPresetDirection
        {
            private double _speed;

            public DirectionPreset Preset { get; set; }

            public double Speed
            {
                get { return _speed; }
                set { _speed = Checked(value); }
            }
        }

        private class VariableTurn : Turn, IJoystickTurnVariableDirection
        {
            private double _horizontalSpeed;
            private double _verticalSpeed;

            public double HorizontalSpeed
            {
                get { return _horizontalSpeed; }
                set { _horizontalSpeed = Checked(value); }
            }

            public double VerticalSpeed
            {
                get { return _verticalSpeed; }
                set { _verticalSpeed = Checked(value); }
            }
        }
    }
}
