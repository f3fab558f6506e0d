// Stand-in for the instrument SDK: the instrument's batteries and power source.
namespace Brimeto.Ssi.Interfaces.Power
{
    using System;
    using System.Collections.Generic;

    /// <summary>The instrument's power sources and the one it currently runs on.</summary>
    public interface ISsiPower : ISsiInterface
    {
        event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged;

        IPowerSource CurrentPowerSource { get; }

        IList<T> GetPowerSources<T>() where T : IPowerSource;
    }

    public class PowerSourceEventArgs : EventArgs
    {
    }

    public enum PowerSourceState
    {
        Ok,
        Low,
        Empty,
    }

    public enum ChargingState
    {
        NotCharging,
        Charging,
    }

    public interface IPowerSource
    {
        string Name { get; }

        PowerSourceState State { get; }
    }

    public interface IInternalBattery : IPowerSource
    {
        /// <summary>Charge level from 0 to 100.</summary>
        double Level { get; }

        ChargingState ChargingState { get; }
    }

    public interface IExternalPower : IPowerSource
    {
    }
}
