// Simulated instrument: its service record, with the operating hours counting while it runs.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Brimeto.Ssi.Interfaces.ServiceInfo;

    public class SimulatedServiceInfo : ISsiServiceInfo
    {
        private const double HoursBefore = 1523.25;
        private static readonly DateTime LastService = new DateTime(2024, 3, 12);
        private readonly DateTime _poweredOn = DateTime.Now;

        public SimulatedServiceInfo(SimulatedInstrument instrument)
        {
        }

        public IList<ServiceInfoItem> GetServiceInfo()
        {
            var hours = HoursBefore + (DateTime.Now - _poweredOn).TotalHours;
            return new[]
            {
                new ServiceInfoItem("Serial number", SimulatedInstrument.SerialNumber),
                new ServiceInfoItem("Operating hours", hours.ToString("0.00", CultureInfo.InvariantCulture)),
                new ServiceInfoItem("Last service", LastService.ToShortDateString()),
                new ServiceInfoItem("Next service", LastService.AddYears(1).ToShortDateString()),
            };
        }
    }
}
