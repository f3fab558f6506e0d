/*
 * Lets the user pick a Bluetooth socket connection target for a sensor. When the sensor supports
 * that connection type, the constructor starts discovery of paired Bluetooth devices, and each
 * discovered device is added to the list as a name and address row. Choosing a row copies its
 * address into the text box. ConnectionParameters then turns whatever text is in that box into a
 * Bluetooth socket parameter.
 */
using System;
using System.Windows.Forms;
using Brimeto.Csi.IO;
using Brimeto.Csi.IO.WinCE;
using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection
{
	internal partial class BluetoothSocketControl : UserControl, IConnectionControl
	{
		private readonly ISensor _sensor;

		public BluetoothSocketControl(ISensor sensor)
		{
			InitializeComponent();
			_sensor = sensor;

			// Without support, both panels are hidden and discovery never starts, so the list
			// stays empty.
			var isSupported = _sensor.IsSupported(ConnectionType.Bluetooth, ConnectionParameterType.BluetoothSocket);
			panelDeviceList.Visible = isSupported;
			panelAddress.Visible = isSupported;

			if (!isSupported)
				return;

			var devManager = new DeviceManager();
			devManager.DeviceDiscovered += DeviceManagerDeviceDiscovered;
			devManager.GetDeviceProvider<IBluetoothDevice>(LinkType.BluetoothPaired).StartDiscovery(OnDiscoveryCompleted);
		}

		private void OnDiscoveryCompleted(IAsyncResult ar)
		{
			// Called after the discovery has been completed-
			// In this method, you could check ar.IsCompleted.
			// Usually, however, you should have been notified earlier by the DeviceDiscovered event.
		}

		private void DeviceManagerDeviceDiscovered(object sender, DeviceDiscoveredEventArgs e)
		{
			// The provider that raised the event resolves the discovered info into a device
			// object.
			var dp = (IDeviceProvider)sender;
			var device = dp.GetDevice(e.DeviceInfo);

			// Only paired devices are listed; any other link type is ignored.
			if (device.LinkType == LinkType.BluetoothPaired)
			{
				var bthDevice = (IBluetoothDevice)device;
				// Column order matters: the selection handler reads SubItems[1] as the address.
				this.SafeInvoke(() => listViewDevList.Items.Add(new ListViewItem(new[] {device.Info.Name, bthDevice.Address})));
			}
		}

		public ConnectionType ConnectionType
		{
			get { return ConnectionType.Bluetooth; }
		}

		public System.Collections.Generic.IEnumerable<IConnectionParameter> ConnectionParameters
		{
			get
			{
				// The iterator runs when the sequence is enumerated and reads the box text at that
				// moment. Empty text yields no parameter; otherwise it yields exactly one.
				if (!string.IsNullOrEmpty(txtAddress.Text))
				{
					var connectionBthAddress = (IConnectionParameterBluetoothSocketSettings)_sensor.CreateConnectionParameter(ConnectionParameterType.BluetoothSocket);
					connectionBthAddress.BluetoothParameter = connectionBthAddress.CreateBluetoothParameter(txtAddress.Text);

					yield return connectionBthAddress;
				}
			}
		}

		private void ListViewDevListSelectedIndexChanged(object sender, EventArgs e)
		{
			if (listViewDevList.SelectedIndices.Count != 0)
			{
				// Uses the first selected row only. When the selection is cleared, the address
				// text is left unchanged.
				txtAddress.Text = listViewDevList.Items[listViewDevList.SelectedIndices[0]].SubItems[1].Text;
			}
		}
	}
}
