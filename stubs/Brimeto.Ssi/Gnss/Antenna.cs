// Stand-in for the instrument SDK: the antenna a GNSS receiver uses.
namespace Brimeto.Ssi.Interfaces.Gnss.Antenna
{
    using System;
    using System.Collections.Generic;

    public interface ISsiAntenna : ISsiInterface
    {
        IEnumerable<AntennaType> ListSupportedAntennaTypes();

        IAsyncResult BeginGetAntenna(AntennaType antennaType, AsyncCallback callback);

        IAntenna EndGetAntenna(IAsyncResult asyncResult);

        IAsyncResult BeginSetAntenna(IAntennaExternal antenna, AsyncCallback callback);

        void EndSetAntenna(IAsyncResult asyncResult);
    }

    public enum AntennaType
    {
        Internal,
        External
    }

    public interface IAntenna
    {
        AntennaType Type { get; }
    }

    /// <summary>The built-in antenna, which can't be changed.</summary>
    public interface IAntennaInternal : IAntenna
    {
        int ID { get; }

        string SerialNumber { get; }
    }

    /// <summary>An antenna plugged into the receiver, described by the user.</summary>
    public interface IAntennaExternal : IAntenna
    {
        int ID { get; set; }

        string SerialNumber { get; set; }
    }
}
