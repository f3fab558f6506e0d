// Stand-in for the instrument SDK: connection types, parameters and states.
namespace Brimeto.Ssi.Connection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public enum ConnectionType
    {
        Bluetooth,
        Usb,
        WiFi,
        BluetoothRadio,
        CompactFlash,
        Serial,
        RebexSsh,
        TcpIp,
        Internal
    }

    public enum ConnectionParameterType
    {
        Pin,
        SerialNumber,
        BluetoothSettings,
        BluetoothSocket,
        BluetoothRadioSettings
    }

    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
        LinkDown
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectionStateChangedEventArgs(ConnectionState connectionState)
        {
            ConnectionState = connectionState;
        }

        public ConnectionState ConnectionState { get; }
    }

    public interface IConnectionParameter
    {
    }

    public interface IConnectionParameterPin : IConnectionParameter
    {
        string Pin { get; set; }
    }

    public interface IConnectionParameterSerialNumber : IConnectionParameter
    {
        string SerialNumber { get; set; }
    }

    public interface IConnectionParameterBluetoothSettings : IConnectionParameter
    {
        int Port { get; set; }
    }

    public interface IBluetoothParameter
    {
        string Address { get; }
    }

    public interface IConnectionParameterBluetoothSocketSettings : IConnectionParameter
    {
        IBluetoothParameter BluetoothParameter { get; set; }

        IBluetoothParameter CreateBluetoothParameter(string address);
    }

    public interface IConnectionParameterBluetoothRadioSettings : IConnectionParameterBluetoothSocketSettings
    {
        int Channel { get; set; }

        int NetworkId { get; set; }
    }

    /// <summary>What BeginConnect is given: the connection type and its parameters.</summary>
    public class ConnectionSettings
    {
        public ConnectionSettings(ConnectionType connectionType, IEnumerable<IConnectionParameter> parameters)
        {
            ConnectionType = connectionType;
            Parameters = parameters.ToList();
        }

        public ConnectionType ConnectionType { get; }

        public IList<IConnectionParameter> Parameters { get; }
    }
}
