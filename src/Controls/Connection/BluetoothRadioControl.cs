/*
 * Supplies the connection parameters for a Bluetooth radio link: a device address, a channel from
 * 1 to 32, a network ID from 1 to 255 and, where the sensor supports them, a PIN and a serial
 * number. The constructor hides unsupported optional fields and starts a discovery of paired
 * Bluetooth devices, whose results fill the address list as "address;name" entries.
 * ConnectionParameters later reads the chosen entry back, keeps only the address part and packs it
 * with the radio settings.
 */
namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Brimeto.Csi.IO;
    using Brimeto.Csi.IO.WinCE;
    using Brimeto.Ssi.Connection;
    using Brimeto.Ssi.Interfaces;

    internal partial class BluetoothRadioControl : UserControl, IConnectionControl
    {
        private readonly ISensor _sensor;

        public BluetoothRadioControl(ISensor sensor)
        {
            InitializeComponent();

            _sensor = sensor;

            panelPin.Visible = _sensor.IsSupported(ConnectionType.BluetoothRadio, ConnectionParameterType.Pin);
            panelSN.Visible = _sensor.IsSupported(ConnectionType.BluetoothRadio, ConnectionParameterType.SerialNumber);

            DeviceManager deviceManager = new DeviceManager();
            deviceManager.DeviceDiscovered += DeviceManagerDeviceDiscovered;
            // Found devices reach the address list through the DeviceManagerDeviceDiscovered
            // handler subscribed above, not through the return of this call.
            deviceManager.GetDeviceProvider<IBluetoothDevice>(LinkType.BluetoothPaired).StartDiscovery(OnDiscoveryCompleted);
        }

        private void OnDiscoveryCompleted(IAsyncResult ar)
        {

        }

        /// <summary>
        /// The event may arrive off the UI thread, so the combo box is updated through SafeInvoke,
        /// and devices with any other link type are ignored. Each entry is the address, a semicolon
        /// and the device name, which is the format ConnectionParameters splits.
        /// </summary>
        private void DeviceManagerDeviceDiscovered(object sender, DeviceDiscoveredEventArgs e)
        {
            // Get the discovered device and add its address to the combo box
            IDeviceProvider deviceProvider = ((IDeviceProvider)sender);
            IDevice device = deviceProvider.GetDevice(e.DeviceInfo);

            if (device.LinkType == LinkType.BluetoothPaired)
            {
                var bthDevice = (IBluetoothDevice)device;
                this.SafeInvoke(() => comboBoxAddress.Items.Add(bthDevice.Address + ";" + device.Info.Name));
            }
        }

        public ConnectionType ConnectionType => ConnectionType.BluetoothRadio;

        /// <summary>
        /// Runs lazily and builds new parameters from the current control values on each
        /// enumeration; the radio settings come first, then the PIN and serial only when their
        /// boxes are not empty.
        /// </summary>
        public IEnumerable<IConnectionParameter> ConnectionParameters
        {
            get
            {
                IConnectionParameterBluetoothRadioSettings bluetoothRadio =
                    (IConnectionParameterBluetoothRadioSettings)_sensor.CreateConnectionParameter(ConnectionParameterType.BluetoothRadioSettings);

                string address = comboBoxAddress.Text;
                // The combo is a drop-down list, so its text is either an entry added during
                // discovery or empty; "A1;Rover" splits into ["A1", "Rover"] and gives "A1", while
                // text without a semicolon is used whole.
                var nameaddress = comboBoxAddress.Text.Split(";".ToCharArray());
                if (nameaddress.Length >= 2)
                {
                    address = nameaddress[0];
                }

                bluetoothRadio.BluetoothParameter = bluetoothRadio.CreateBluetoothParameter(address);
                bluetoothRadio.Channel = (int)numericUpDownChannel.Value;
                bluetoothRadio.NetworkId = (int)numericUpDownNetworkID.Value;
                yield return bluetoothRadio;


                if (!string.IsNullOrEmpty(textBoxPIN.Text))
                {
                    IConnectionParameterPin pin = (IConnectionParameterPin)_sensor.CreateConnectionParameter(ConnectionParameterType.Pin);
                    pin.Pin = textBoxPIN.Text;
                    yield return pin;
                }

                if (!string.IsNullOrEmpty(textBoxSN.Text))
                {
                    IConnectionParameterSerialNumber sn = (IConnectionParameterSerialNumber)_sensor.CreateConnectionParameter(ConnectionParameterType.SerialNumber);
                    sn.SerialNumber = textBoxSN.Text;
                    yield return sn;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.numericUpDownChannel = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownNetworkID = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPIN = new System.Windows.Forms.TextBox();
            this.textBoxSN = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panelRadio = new System.Windows.Forms.Panel();
            this.panelSN = new System.Windows.Forms.Panel();
            this.panelPin = new System.Windows.Forms.Panel();
            this.panelAddress = new System.Windows.Forms.Panel();
            this.comboBoxAddress = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panelRadio.SuspendLayout();
            this.panelSN.SuspendLayout();
            this.panelPin.SuspendLayout();
            this.panelAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // numericUpDownChannel
            // 
            this.numericUpDownChannel.Location = new System.Drawing.Point(87, 3);
            this.numericUpDownChannel.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownChannel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownChannel.Name = "numericUpDownChannel";
            this.numericUpDownChannel.Size = new System.Drawing.Size(100, 24);
            this.numericUpDownChannel.TabIndex = 0;
            this.numericUpDownChannel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDownNetworkID
            // 
            this.numericUpDownNetworkID.Location = new System.Drawing.Point(87, 33);
            this.numericUpDownNetworkID.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownNetworkID.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNetworkID.Name = "numericUpDownNetworkID";
            this.numericUpDownNetworkID.Size = new System.Drawing.Size(100, 24);
            this.numericUpDownNetworkID.TabIndex = 1;
            this.numericUpDownNetworkID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 20);
            this.label1.Text = "Channel:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 20);
            this.label2.Tag = "";
            this.label2.Text = "Network ID:";
            // 
            // textBoxPIN
            // 
            this.textBoxPIN.Location = new System.Drawing.Point(87, 4);
            this.textBoxPIN.Name = "textBoxPIN";
            this.textBoxPIN.Size = new System.Drawing.Size(100, 23);
            this.textBoxPIN.TabIndex = 12;
            // 
            // textBoxSN
            // 
            this.textBoxSN.Location = new System.Drawing.Point(87, 3);
            this.textBoxSN.Name = "textBoxSN";
            this.textBoxSN.Size = new System.Drawing.Size(100, 23);
            this.textBoxSN.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(45, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 20);
            this.label4.Text = "PIN:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(49, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 20);
            this.label5.Text = "SN:";
            // 
            // panelRadio
            // 
            this.panelRadio.Controls.Add(this.numericUpDownChannel);
            this.panelRadio.Controls.Add(this.label1);
            this.panelRadio.Controls.Add(this.label2);
            this.panelRadio.Controls.Add(this.numericUpDownNetworkID);
            this.panelRadio.Location = new System.Drawing.Point(0, 34);
            this.panelRadio.Name = "panelRadio";
            this.panelRadio.Size = new System.Drawing.Size(200, 62);
            // 
            // panelSN
            // 
            this.panelSN.Controls.Add(this.textBoxSN);
            this.panelSN.Controls.Add(this.label5);
            this.panelSN.Location = new System.Drawing.Point(0, 96);
            this.panelSN.Name = "panelSN";
            this.panelSN.Size = new System.Drawing.Size(200, 29);
            // 
            // panelPin
            // 
            this.panelPin.Controls.Add(this.textBoxPIN);
            this.panelPin.Controls.Add(this.label4);
            this.panelPin.Location = new System.Drawing.Point(0, 125);
            this.panelPin.Name = "panelPin";
            this.panelPin.Size = new System.Drawing.Size(200, 30);
            // 
            // panelAddress
            // 
            this.panelAddress.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelAddress.Controls.Add(this.comboBoxAddress);
            this.panelAddress.Controls.Add(this.label3);
            this.panelAddress.Location = new System.Drawing.Point(0, 0);
            this.panelAddress.Name = "panelAddress";
            this.panelAddress.Size = new System.Drawing.Size(200, 34);
            // 
            // comboBoxAddress
            // 
            this.comboBoxAddress.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddress.Location = new System.Drawing.Point(87, 5);
            this.comboBoxAddress.Name = "comboBoxAddress";
            this.comboBoxAddress.Size = new System.Drawing.Size(100, 23);
            this.comboBoxAddress.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 20);
            this.label3.Text = "Address:";
            // 
            // BluetoothRadioControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelRadio);
            this.Controls.Add(this.panelAddress);
            this.Controls.Add(this.panelPin);
            this.Controls.Add(this.panelSN);
            this.Name = "BluetoothRadioControl";
            this.Size = new System.Drawing.Size(200, 156);
            this.panelRadio.ResumeLayout(false);
            this.panelSN.ResumeLayout(false);
            this.panelPin.ResumeLayout(false);
            this.panelAddress.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        private NumericUpDown numericUpDownChannel;
        private NumericUpDown numericUpDownNetworkID;
        private Label label1;
        private Label label2;
        private TextBox textBoxPIN;
        private TextBox textBoxSN;
        private Label label4;
        private Label label5;
        private Panel panelRadio;
        private Panel panelSN;
        private Panel panelPin;
        private Panel panelAddress;
        private Label label3;
        private ComboBox comboBoxAddress;
        private IContainer components;
    }
}
