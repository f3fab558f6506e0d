// Simulated instrument: the receiver's built-in antenna and the external antenna the user describes.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using Brimeto.Ssi.Interfaces.Gnss.Antenna;
    using Brimeto.Ssi.Sensors;

    public class SimulatedAntenna : ISsiAntenna
    {
        private readonly object _sync = new object();
        private int _externalId;
        private string _externalSerialNumber = string.Empty;

        public SimulatedAntenna(SimulatedInstrument instrument)
        {
        }

        public IEnumerable<AntennaType> ListSupportedAntennaTypes() => new[] { AntennaType.Internal, AntennaType.External };

        public IAsyncResult BeginGetAntenna(AntennaType antennaType, AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                if (antennaType == AntennaType.Internal)
                {
                    return new Antenna { Type = AntennaType.Internal, ID = 172, SerialNumber = "ANT-" + SimulatedInstrument.SerialNumber };
                }
                lock (_sync)
                {
                    return (IAntenna)new Antenna { Type = AntennaType.External, ID = _externalId, SerialNumber = _externalSerialNumber };
                }
            }, callback);
        }

        public IAntenna EndGetAntenna(IAsyncResult asyncResult) => AsyncOperation.End<IAntenna>(asyncResult);

        public IAsyncResult BeginSetAntenna(IAntennaExternal antenna, AsyncCallback callback)
        {
            int id = antenna.ID;
            string serialNumber = antenna.SerialNumber;
            return AsyncOperation.Run(() =>
            {
                lock (_sync)
                {
                    _externalId = id;
                    _externalSerialNumber = serialNumber;
                }
            }, callback);
        }

        public void EndSetAntenna(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        private class Antenna : IAntennaInternal, IAntennaExternal
        {
            public AntennaType Type { get; set; }

            public int ID { get; set; }

            public string SerialNumber { get; set; }
        }
    }
}
