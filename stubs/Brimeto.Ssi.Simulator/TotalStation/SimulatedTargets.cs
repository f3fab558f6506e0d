// Simulated instrument: the target it measures to, kept in memory.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    public class SimulatedTargets : ISsiTargets
    {
        private readonly SimulatedInstrument _instrument;

        public SimulatedTargets(SimulatedInstrument instrument)
        {
            _instrument = instrument;
            _instrument.Target = new Target(TargetType.Prism);
        }

        public event EventHandler<TargetChangedEventArgs> TargetChanged;

        public ITarget GetTarget()
        {
            lock (_instrument.Sync) return _instrument.Target;
        }

        public IList<TargetType> ListSupportedTargetTypes() => (TargetType[])Enum.GetValues(typeof(TargetType));

        /// <summary>Stores the target and raises TargetChanged from a worker thread.</summary>
        public void SetTarget(TargetType targetType)
        {
            var target = new Target(targetType);
            lock (_instrument.Sync) _instrument.Target = target;
            ThreadPool.QueueUserWorkItem(_ => TargetChanged?.Invoke(this, new TargetChangedEventArgs(target)));
        }

        /// <summary>A prism has a constant of -30 mm; the other targets have none.</summary>
        private class Target : ITarget
        {
            public Target(TargetType targetType)
            {
                TargetType = targetType;
                PrismConstant = targetType == TargetType.Prism ? -0.030 : 0.0;
            }

            public TargetType TargetType { get; }

            public double PrismConstant { get; }
        }
    }
}
