// Stand-in for the instrument SDK: the satellites a GNSS receiver tracks.
namespace Brimeto.Ssi.Interfaces.Gnss.Satellites
{
    using System;
    using System.Collections.Generic;

    public interface ISsiSatellites : ISsiInterface
    {
        IAsyncResult BeginGetSatellites(AsyncCallback callback);

        IList<ISatellite> EndGetSatellites(IAsyncResult asyncResult);
    }

    public enum SatelliteType
    {
        Gps,
        Glonass,
        Galileo
    }

    /// <summary>One satellite; azimuth and elevation in radians.</summary>
    public interface ISatellite
    {
        int Number { get; }

        SatelliteType SatelliteType { get; }

        /// <summary>The letter of the system: G, R or E.</summary>
        char SatelliteTypeChar { get; }

        double Azimuth { get; }

        double Elevation { get; }

        /// <summary>True when the receiver uses the satellite.</summary>
        bool Enabled { get; }
    }
}
