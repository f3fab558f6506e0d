// Simulated instrument: two batteries; the one in use drains each second, and when it runs low the
// instrument switches to the fuller one.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.Power;

    public class SimulatedPower : ISsiPower, IDisposable
    {
        private const double LowLevel = 20;

        private readonly Battery[] _batteries = { new Battery("Battery 1", 60), new Battery("Battery 2", 90) };
        private readonly Timer _timer;
        private Battery _current;

        public SimulatedPower(SimulatedInstrument instrument)
        {
            _current = _batteries[0];
            _timer = new Timer(_ => Drain(), null, 1000, 1000);
        }

        public event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged;

        public IPowerSource CurrentPowerSource
        {
            get { lock (_batteries) return _current; }
        }

        public IList<T> GetPowerSources<T>() where T : IPowerSource => _batteries.OfType<T>().ToList();

        public void Dispose() => _timer.Dispose();

        private void Drain()
        {
            bool switched = false;
            lock (_batteries)
            {
                _current.Level = Math.Max(0, _current.Level - 1);
                var fullest = _batteries.OrderByDescending(b => b.Level).First();
                if (_current.Level < LowLevel && fullest.Level > _current.Level)
                {
                    _current = fullest;
                    switched = true;
                }
            }
            if (switched)
            {
                CurrentPowerSourceChanged?.Invoke(this, new PowerSourceEventArgs());
            }
        }

        private class Battery : IInternalBattery
        {
            public Battery(string name, double level)
            {
                Name = name;
                Level = level;
            }

            public string Name { get; }

            public double Level { get; set; }

            public PowerSourceState State => Level <= 0 ? PowerSourceState.Empty : Level < LowLevel ? PowerSourceState.Low : PowerSourceState.Ok;

            public ChargingState ChargingState => ChargingState.NotCharging;
        }
    }
}
