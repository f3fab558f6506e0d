// Stand-in for the instrument SDK: NMEA output of a GNSS receiver.
namespace Brimeto.Ssi.Interfaces.Gnss.NMEAOutput
{
    using System;
    using System.Collections.Generic;

    /// <summary>Sends NMEA sentences through one of the receiver's ports, at a rate per message type.</summary>
    public interface ISsiNmeaOutputBeta : ISsiInterface
    {
        /// <summary>Raised with the sentences the receiver sends.</summary>
        event EventHandler<NmeaOutputEventArgs> NmeaOutputEvent;

        IEnumerable<NmeaDevicePort> ListSupportedNmeaDevicePort();

        INmeaOutputSettings CreateNmeaOutputSettings(NmeaDevicePort devicePort);

        IAsyncResult BeginConfigureNmeaOutput(INmeaOutputSettings settings, AsyncCallback callback);

        void EndConfigureNmeaOutput(IAsyncResult asyncResult);
    }

    public enum NmeaDevicePort
    {
        SerialOne,
        SerialTwo
    }

    public enum Parity
    {
        None,
        Even,
        Odd
    }

    /// <summary>How often a message is sent: SecN every N seconds, Sec0 every epoch (faster than once a second).</summary>
    public enum OutputRate
    {
        Off,
        Sec0,
        Sec1,
        Sec2,
        Sec3,
        Sec4,
        Sec5,
        Sec6,
        Sec7,
        Sec8,
        Sec9,
        Sec10,
        Sec20,
        Sec60
    }

    /// <summary>The port and the rate of each message type.</summary>
    public interface INmeaOutputSettings
    {
        NmeaDevicePort DevicePort { get; set; }

        OutputRate GGAOutputRate { get; set; }

        OutputRate GSTOutputRate { get; set; }

        OutputRate GSVOutputRate { get; set; }

        OutputRate GGKOutputRate { get; set; }

        OutputRate RMCOutputRate { get; set; }

        OutputRate VTGOutputRate { get; set; }

        OutputRate ZDAOutputRate { get; set; }

        OutputRate GLLOutputRate { get; set; }

        OutputRate GNSOutputRate { get; set; }

        OutputRate GSAOutputRate { get; set; }
    }

    /// <summary>Settings for a serial port.</summary>
    public interface INmeaSerialOutputSettings : INmeaOutputSettings
    {
        int Baudrate { get; set; }

        Parity Parity { get; set; }
    }

    public class NmeaOutputEventArgs : EventArgs
    {
        public NmeaOutputEventArgs(string output)
        {
            Output = output;
        }

        /// <summary>One or more sentences, each ending in CR LF.</summary>
        public string Output { get; }
    }
}
