// Simulated instrument: NMEA output of the simulated position, one timer for each message type that is on.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.Gnss.NMEAOutput;
    using Brimeto.Ssi.Interfaces.Gnss.Satellites;
    using Brimeto.Ssi.Sensors;

    public class SimulatedNmeaOutput : ISsiNmeaOutputBeta, IDisposable
    {
        /// <summary>The period of each OutputRate in seconds; an epoch (Sec0) is 0.2 s.</summary>
        private static readonly double[] Periods = { 0, 0.2, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 20, 60 };

        private readonly SimulatedInstrument _instrument;
        private readonly List<Timer> _timers = new List<Timer>();
        private bool _disposed;

        public SimulatedNmeaOutput(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public event EventHandler<NmeaOutputEventArgs> NmeaOutputEvent;

        public IEnumerable<NmeaDevicePort> ListSupportedNmeaDevicePort() => new[] { NmeaDevicePort.SerialOne, NmeaDevicePort.SerialTwo };

        public INmeaOutputSettings CreateNmeaOutputSettings(NmeaDevicePort devicePort) => new Settings { DevicePort = devicePort, Baudrate = 9600 };

        /// <summary>Replaces the running output: from now on each message type whose rate isn't Off is sent at its rate.</summary>
        public IAsyncResult BeginConfigureNmeaOutput(INmeaOutputSettings settings, AsyncCallback callback)
        {
            var rates = new Dictionary<string, OutputRate>
            {
                ["GGA"] = settings.GGAOutputRate, ["GST"] = settings.GSTOutputRate, ["GSV"] = settings.GSVOutputRate,
                ["GGK"] = settings.GGKOutputRate, ["RMC"] = settings.RMCOutputRate, ["VTG"] = settings.VTGOutputRate,
                ["ZDA"] = settings.ZDAOutputRate, ["GLL"] = settings.GLLOutputRate, ["GNS"] = settings.GNSOutputRate,
                ["GSA"] = settings.GSAOutputRate
            };
            return AsyncOperation.Run(() =>
            {
                lock (_timers)
                {
                    _timers.ForEach(t => t.Dispose());
                    _timers.Clear();
                    if (_disposed)
                    {
                        return;
                    }
                    foreach (var rate in rates.Where(r => r.Value != OutputRate.Off))
                    {
                        int period = (int)(Periods[(int)rate.Value] * 1000);
                        _timers.Add(new Timer(_ => Send(rate.Key), null, 0, period));
                    }
                }
            }, callback);
        }

        public void EndConfigureNmeaOutput(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        public void Dispose()
        {
            lock (_timers)
            {
                _disposed = true;
                _timers.ForEach(t => t.Dispose());
                _timers.Clear();
            }
        }

        private void Send(string type)
        {
            NmeaOutputEvent?.Invoke(this, new NmeaOutputEventArgs(Sentences(type, DateTime.UtcNow)));
        }

        /// <summary>The sentences of the message type for the instrument's position at the time given.</summary>
        private string Sentences(string type, DateTime t)
        {
            var inv = CultureInfo.InvariantCulture;
            string time = t.ToString("HHmmss.ff", inv);
            string lat = Angle(_instrument.Latitude, 2, "N", "S");
            string lon = Angle(_instrument.Longitude, 3, "E", "W");
            string height = _instrument.Height.ToString("0.000", inv);
            var gps = SimulatedSatellites.Constellation(t).Where(s => s.SatelliteType == SatelliteType.Gps).ToList();
            var used = gps.Where(s => s.Enabled).Select(s => s.Number.ToString("00")).ToList();
            string count = used.Count.ToString("00");
            switch (type)
            {
                case "GGA": return Wrap($"GPGGA,{time},{lat},{lon},1,{count},0.9,{height},M,0.0,M,,");
                case "GST": return Wrap($"GPGST,{time},0.006,0.012,0.008,45.0,0.010,0.009,0.020");
                case "GGK": return Wrap($"PTNL,GGK,{time},{t.ToString("MMddyy", inv)},{lat},{lon},1,{count},0.9,EHT{height},M");
                case "RMC": return Wrap($"GPRMC,{time},A,{lat},{lon},0.0,0.0,{t.ToString("ddMMyy", inv)},,,A");
                case "VTG": return Wrap("GPVTG,0.0,T,,M,0.0,N,0.0,K,A");
                case "ZDA": return Wrap($"GPZDA,{time},{t.ToString("dd,MM,yyyy", inv)},00,00");
                case "GLL": return Wrap($"GPGLL,{lat},{lon},{time},A,A");
                case "GNS": return Wrap($"GPGNS,{time},{lat},{lon},AN,{count},0.9,{height},0.0,,");
                case "GSA": return Wrap($"GPGSA,A,3,{string.Join(",", used.Concat(Enumerable.Repeat("", 12 - used.Count)))},1.6,0.9,1.3");
            }
            // GSV: four satellites a sentence.
            var text = new StringBuilder();
            int sentences = (gps.Count + 3) / 4;
            for (int i = 0; i < sentences; i++)
            {
                var body = new StringBuilder($"GPGSV,{sentences},{i + 1},{gps.Count:00}");
                foreach (var s in gps.Skip(4 * i).Take(4))
                {
                    double elevation = s.Elevation * 180 / Math.PI;
                    body.Append($",{s.Number:00},{elevation:00},{(int)(s.Azimuth * 180 / Math.PI):000},{30 + elevation / 4:00}");
                }
                text.Append(Wrap(body.ToString()));
            }
            return text.ToString();
        }

        /// <summary>Degrees and minutes (ddmm.mmmmmmm) and the hemisphere.</summary>
        private static string Angle(double radians, int degreeDigits, string positive, string negative)
        {
            double degrees = Math.Abs(radians * 180 / Math.PI);
            double whole = Math.Floor(degrees);
            return whole.ToString(new string('0', degreeDigits), CultureInfo.InvariantCulture)
                + ((degrees - whole) * 60).ToString("00.0000000", CultureInfo.InvariantCulture)
                + "," + (radians < 0 ? negative : positive);
        }

        /// <summary>$, the sentence, * and the checksum: the XOR of the sentence's characters.</summary>
        private static string Wrap(string sentence)
        {
            int checksum = sentence.Aggregate(0, (sum, c) => sum ^ c);
            return "$" + sentence + "*" + checksum.ToString("X2") + "\r\n";
        }

        private class Settings : INmeaSerialOutputSettings
        {
            public NmeaDevicePort DevicePort { get; set; }

            public OutputRate GGAOutputRate { get; set; }

            public OutputRate GSTOutputRate { get; set; }

            public OutputRate GSVOutputRate { get; set; }

            public OutputRate GGKOutputRate { get; set; }

            public OutputRate RMCOutputRate { get; set; }

            public OutputRate VTGOutputRate { get; set; }

            public OutputRate ZDAOutputRate { get; set; }

            public OutputRate GLLOutputRate { get; set; }

            public OutputRate GNSOutputRate { get; set; }

            public OutputRate GSAOutputRate { get; set; }

            public int Baudrate { get; set; }

            public Parity Parity { get; set; }
        }
    }
}
