// Stand-in for the instrument SDK: the target the instrument measures to.
namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    using System;
    using System.Collections.Generic;

    /// <summary>The instrument's current target.</summary>
    public interface ISsiTargets : ISsiInterface
    {
        event EventHandler<TargetChangedEventArgs> TargetChanged;

        ITarget GetTarget();

        IList<TargetType> ListSupportedTargetTypes();

        /// <summary>Makes a target of this type, with its prism constant, the current target.</summary>
        void SetTarget(TargetType targetType);
    }

    public enum TargetType
    {
        Prism,
        ReflectiveSheet,
        Reflectorless
    }

    public interface ITarget
    {
        TargetType TargetType { get; }

        /// <summary>The prism constant in metres.</summary>
        double PrismConstant { get; }
    }

    public class TargetChangedEventArgs : EventArgs
    {
        public TargetChangedEventArgs(ITarget target)
        {
            Target = target;
        }

        public ITarget Target { get; }
    }
}
