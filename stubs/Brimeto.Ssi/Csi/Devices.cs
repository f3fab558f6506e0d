// Stand-in for the instrument SDK: the handheld's Bluetooth device discovery. The paired devices are
// read from PairedDevices.txt beside this assembly, one "address;name" a line.
namespace Brimeto.Csi.IO
{
    using System;

    public enum LinkType
    {
        BluetoothPaired
    }

    public class DeviceInfo
    {
        public DeviceInfo(string name, string address, LinkType linkType)
        {
            Name = name;
            Address = address;
            LinkType = linkType;
        }

        public string Name { get; }

        public string Address { get; }

        public LinkType LinkType { get; }
    }

    public interface IDevice
    {
        LinkType LinkType { get; }

        DeviceInfo Info { get; }
    }

    public interface IBluetoothDevice : IDevice
    {
        string Address { get; }
    }

    public class DeviceDiscoveredEventArgs : EventArgs
    {
        public DeviceDiscoveredEventArgs(DeviceInfo deviceInfo)
        {
            DeviceInfo = deviceInfo;
        }

        public DeviceInfo DeviceInfo { get; }
    }

    public interface IDeviceProvider
    {
        IAsyncResult StartDiscovery(AsyncCallback callback);

        IDevice GetDevice(DeviceInfo deviceInfo);
    }
}

namespace Brimeto.Csi.IO.WinCE
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Brimeto.Ssi.Sensors;

    public class DeviceManager
    {
        public event EventHandler<DeviceDiscoveredEventArgs> DeviceDiscovered;

        public IDeviceProvider GetDeviceProvider<T>(LinkType linkType) where T : IDevice
        {
            return new PairedDeviceProvider(this, linkType);
        }

        private class PairedDeviceProvider : IDeviceProvider
        {
            private readonly DeviceManager _manager;
            private readonly LinkType _linkType;

            public PairedDeviceProvider(DeviceManager manager, LinkType linkType)
            {
                _manager = manager;
                _linkType = linkType;
            }

            /// <summary>
            /// Raises DeviceDiscovered for each paired device on another thread, after a short
            /// inquiry, then calls the callback.
            /// </summary>
            public IAsyncResult StartDiscovery(AsyncCallback callback)
            {
                return AsyncOperation.Run(() =>
                {
                    Thread.Sleep(500);
                    string file = Path.Combine(Path.GetDirectoryName(typeof(DeviceManager).Assembly.Location), "PairedDevices.txt");
                    var lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
                    foreach (var parts in lines.Select(l => l.Split(';')).Where(p => p.Length >= 2))
                    {
                        var info = new DeviceInfo(parts[1].Trim(), parts[0].Trim(), _linkType);
                        _manager.DeviceDiscovered?.Invoke(this, new DeviceDiscoveredEventArgs(info));
                    }
                }, callback);
            }

            public IDevice GetDevice(DeviceInfo deviceInfo)
            {
                return new BluetoothDevice(deviceInfo);
            }
        }

        private class BluetoothDevice : IBluetoothDevice
        {
            public BluetoothDevice(DeviceInfo info)
            {
                Info = info;
            }

            public LinkType LinkType => Info.LinkType;

            public DeviceInfo Info { get; }

            public string Address => Info.Address;
        }
    }
}
