// Simulated instrument: the sensor the simulated driver creates. It connects over the connection types
// that have panels and, while connected, hands out one simulated class for each interface.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Brimeto.Ssi.Connection;
    using Brimeto.Ssi.Interfaces;
    using Brimeto.Ssi.Sensors;

    public class SimulatedSensor : ISensor
    {
        private static readonly ConnectionType[] SupportedTypes = { ConnectionType.Bluetooth, ConnectionType.Usb, ConnectionType.BluetoothRadio };

        private static readonly IList<DisconnectMode> DisconnectModes = new[] { new DisconnectMode("Keep instrument on"), new DisconnectMode("Power off instrument") };

        private readonly SimulatedInstrument _instrument;
        private readonly Dictionary<Type, object> _interfaces = new Dictionary<Type, object>();
        private ManualResetEvent _cancel = new ManualResetEvent(false);
        private ConnectionState _state = ConnectionState.Disconnected;

        public SimulatedSensor(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public ConnectionState ConnectionState => _state;

        public IList<ConnectionType> ListSupportedConnectionTypes() => SupportedTypes.ToList();

        public IList<DisconnectMode> ListSupportedDisconnectModes() => DisconnectModes.ToList();

        public bool IsSupported(ConnectionType connectionType, ConnectionParameterType parameterType)
        {
            switch (parameterType)
            {
                case ConnectionParameterType.Pin:
                case ConnectionParameterType.SerialNumber:
                    return SupportedTypes.Contains(connectionType);
                case ConnectionParameterType.BluetoothSettings:
                case ConnectionParameterType.BluetoothSocket:
                    return connectionType == ConnectionType.Bluetooth;
                case ConnectionParameterType.BluetoothRadioSettings:
                    return connectionType == ConnectionType.BluetoothRadio;
            }
            return false;
        }

        public IConnectionParameter CreateConnectionParameter(ConnectionParameterType parameterType)
        {
            switch (parameterType)
            {
                case ConnectionParameterType.Pin:
                    return new PinParameter();
                case ConnectionParameterType.SerialNumber:
                    return new SerialNumberParameter();
                case ConnectionParameterType.BluetoothSettings:
                    return new BluetoothSettingsParameter();
                case ConnectionParameterType.BluetoothSocket:
                    return new BluetoothSocketParameter();
                case ConnectionParameterType.BluetoothRadioSettings:
                    return new BluetoothRadioParameter();
            }
            throw new NotSupportedException(parameterType + " is not supported.");
        }

        /// <summary>
        /// Raises Connecting, waits about a second (BeginCancelConnect ends the wait), checks the
        /// parameters against the instrument's, then raises Connected, or Disconnected when the
        /// attempt was cancelled or failed.
        /// </summary>
        public IAsyncResult BeginConnect(ConnectionSettings settings, AsyncCallback callback)
        {
            if (_state != ConnectionState.Disconnected)
            {
                throw new InvalidOperationException("The sensor is " + _state + ".");
            }
            var cancel = _cancel = new ManualResetEvent(false);
            SetState(ConnectionState.Connecting, false);
            return AsyncOperation.Run(() =>
            {
                SetState(ConnectionState.Connecting, true);
                try
                {
                    if (cancel.WaitOne(1000))
                    {
                        throw new OperationCanceledException("The connection attempt was cancelled.");
                    }
                    CheckParameters(settings);
                }
                catch
                {
                    SetState(ConnectionState.Disconnected, true);
                    throw;
                }
                CreateInterfaces();
                SetState(ConnectionState.Connected, true);
            }, callback);
        }

        public void EndConnect(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        public IAsyncResult BeginCancelConnect(AsyncCallback callback)
        {
            return AsyncOperation.Run(() => _cancel.Set(), callback);
        }

        public void EndCancelConnect(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        public IAsyncResult BeginDisconnect(DisconnectMode mode, AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                SetState(ConnectionState.Disconnecting, true);
                Thread.Sleep(200);
                if (mode == DisconnectModes[1])
                {
                    DisposeInterfaces();
                }
                SetState(ConnectionState.Disconnected, true);
            }, callback);
        }

        public void EndDisconnect(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        public T GetInterface<T>() where T : class, ISsiInterface
        {
            lock (_interfaces)
            {
                return _state == ConnectionState.Connected && _interfaces.TryGetValue(typeof(T), out object value) ? (T)value : null;
            }
        }

        public T GetInterface<T>(InterfaceType<T> interfaceType) where T : class, ISsiInterface => GetInterface<T>();

        public void Dispose()
        {
            DisposeInterfaces();
            _state = ConnectionState.Disconnected;
        }

        private void CheckParameters(ConnectionSettings settings)
        {
            if (!SupportedTypes.Contains(settings.ConnectionType))
            {
                throw new NotSupportedException("The simulated instrument can't connect over " + settings.ConnectionType + ".");
            }
            foreach (var parameter in settings.Parameters)
            {
                if (parameter is IConnectionParameterPin pin && pin.Pin != SimulatedInstrument.Pin)
                {
                    throw new UnauthorizedAccessException("Wrong PIN.");
                }
                if (parameter is IConnectionParameterSerialNumber sn && sn.SerialNumber != SimulatedInstrument.SerialNumber)
                {
                    throw new InvalidOperationException("Serial number " + sn.SerialNumber + " doesn't match the instrument's.");
                }
                if (parameter is IConnectionParameterBluetoothSocketSettings bluetooth && string.IsNullOrEmpty(bluetooth.BluetoothParameter?.Address))
                {
                    throw new ArgumentException("No Bluetooth address given.");
                }
            }
        }

        /// <summary>
        /// Creates every class of this assembly that implements an SSI interface, once, with the
        /// instrument, and hands it out for each SSI interface it implements. The classes of an
        /// instrument kept on at the last disconnect stay, with their state.
        /// </summary>
        private void CreateInterfaces()
        {
            var types = typeof(SimulatedSensor).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(ISsiInterface).IsAssignableFrom(t));
            lock (_interfaces)
            {
                if (_interfaces.Count > 0)
                {
                    return;
                }
                foreach (var type in types)
                {
                    object instance = Activator.CreateInstance(type, _instrument);
                    foreach (var contract in type.GetInterfaces().Where(i => typeof(ISsiInterface).IsAssignableFrom(i) && i != typeof(ISsiInterface)))
                    {
                        _interfaces[contract] = instance;
                    }
                }
            }
        }

        private void DisposeInterfaces()
        {
            lock (_interfaces)
            {
                foreach (var disposable in _interfaces.Values.Distinct().OfType<IDisposable>())
                {
                    disposable.Dispose();
                }
                _interfaces.Clear();
            }
        }

        private void SetState(ConnectionState state, bool raise)
        {
            _state = state;
            if (raise)
            {
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(state));
            }
        }

        private class PinParameter : IConnectionParameterPin
        {
            public string Pin { get; set; }
        }

        private class SerialNumberParameter : IConnectionParameterSerialNumber
        {
            public string SerialNumber { get; set; }
        }

        private class BluetoothSettingsParameter : IConnectionParameterBluetoothSettings
        {
            public int Port { get; set; }
        }

        private class BluetoothAddress : IBluetoothParameter
        {
            public string Address { get; set; }
        }

        private class BluetoothSocketParameter : IConnectionParameterBluetoothSocketSettings
        {
            public IBluetoothParameter BluetoothParameter { get; set; }

            public IBluetoothParameter CreateBluetoothParameter(string address) => new BluetoothAddress { Address = address };
        }

        private class BluetoothRadioParameter : BluetoothSocketParameter, IConnectionParameterBluetoothRadioSettings
        {
            public int Channel { get; set; }

            public int NetworkId { get; set; }
        }
    }
}
