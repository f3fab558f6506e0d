// Simulated instrument: a small constellation whose satellites move across the sky with time.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.Interfaces.Gnss.Satellites;
    using Brimeto.Ssi.Sensors;

    public class SimulatedSatellites : ISsiSatellites
    {
        /// <summary>Number, system, azimuth at midnight and elevation (degrees).</summary>
        private static readonly (int Number, SatelliteType Type, double Azimuth, double Elevation)[] Orbits =
        {
            (3, SatelliteType.Gps, 40, 62), (7, SatelliteType.Gps, 135, 35), (12, SatelliteType.Gps, 210, 48),
            (19, SatelliteType.Gps, 300, 22), (25, SatelliteType.Gps, 80, 7), (4, SatelliteType.Glonass, 250, 55),
            (15, SatelliteType.Glonass, 10, 18), (11, SatelliteType.Galileo, 165, 71)
        };

        public SimulatedSatellites(SimulatedInstrument instrument)
        {
        }

        public IAsyncResult BeginGetSatellites(AsyncCallback callback)
        {
            return AsyncOperation.Run(() => Constellation(DateTime.UtcNow), callback);
        }

        public IList<ISatellite> EndGetSatellites(IAsyncResult asyncResult) => AsyncOperation.End<IList<ISatellite>>(asyncResult);

        /// <summary>
        /// The satellites at the time given: each azimuth turns once in 12 hours; satellites below
        /// the 10° elevation mask are not used.
        /// </summary>
        internal static IList<ISatellite> Constellation(DateTime time)
        {
            double turn = 2 * Math.PI * time.TimeOfDay.TotalHours / 12;
            return Orbits.Select(o => (ISatellite)new Satellite
            {
                Number = o.Number,
                SatelliteType = o.Type,
                Azimuth = SimulatedInstrument.Normalize(o.Azimuth * Math.PI / 180 + turn),
                Elevation = o.Elevation * Math.PI / 180,
                Enabled = o.Elevation >= 10
            }).ToList();
        }

        private class Satellite : ISatellite
        {
            public int Number { get; set; }

            public SatelliteType SatelliteType { get; set; }

            public char SatelliteTypeChar => "GRE"[(int)SatelliteType];

            public double Azimuth { get; set; }

            public double Elevation { get; set; }

            public bool Enabled { get; set; }
        }
    }
}
