/*
 * Supplies the connection parameters for a Bluetooth link from a small form: a port from 1 to 255
 * and, where the sensor supports them, a PIN and a serial number. The constructor asks the sensor
 * which optional fields apply and hides the rest. ConnectionParameters then reads the current
 * field values each time it is enumerated.
 */
namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Brimeto.Ssi.Connection;
    using Brimeto.Ssi.Interfaces;

    internal partial class BluetoothControl : UserControl, IConnectionControl
    {
        private readonly ISensor _sensor;

        public BluetoothControl(ISensor sensor)
        {
            InitializeComponent();

            _sensor = sensor;

            // The PIN and serial panels show only for parameter types the sensor reports as
            // supported for Bluetooth; the port panel is always shown.
            panelPin.Visible = _sensor.IsSupported(ConnectionType.Bluetooth, ConnectionParameterType.Pin);
            panelSN.Visible = _sensor.IsSupported(ConnectionType.Bluetooth, ConnectionParameterType.SerialNumber);
        }

        public ConnectionType ConnectionType => ConnectionType.Bluetooth;

        /// <summary>
        /// An iterator: nothing is created until the caller enumerates, and each enumeration makes
        /// new parameter objects from the control values at that moment. The settings parameter
        /// always comes first, and the PIN and serial follow only when their boxes hold text, so a
        /// blank box leaves that parameter out.
        /// </summary>
        public IEnumerable<IConnectionParameter> ConnectionParameters
        {
            get
            {
                IConnectionParameterBluetoothSettings bluetooth =
                    (IConnectionParameterBluetoothSettings)_sensor.CreateConnectionParameter(ConnectionParameterType.BluetoothSettings);
                bluetooth.Port = (int)numericUpDownPort.Value;
                yield return bluetooth;

                if (!string.IsNullOrEmpty(textBoxPIN.Text))
                {
                    IConnectionParameterPin pin = (IConnectionParameterPin)_sensor.CreateConnectionParameter(ConnectionParameterType.Pin);
                    pin.Pin = textBoxPIN.Text;
                    yield return pin;
                }

                if (!string.IsNullOrEmpty(textBoxSN.Text))
                {
                    IConnectionParameterSerialNumber sn =
                        (IConnectionParameterSerialNumber)_sensor.CreateConnectionParameter(ConnectionParameterType.SerialNumber);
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
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPIN = new System.Windows.Forms.TextBox();
            this.textBoxSN = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelPort = new System.Windows.Forms.Panel();
            this.panelSN = new System.Windows.Forms.Panel();
            this.panelPin = new System.Windows.Forms.Panel();
            this.panelPort.SuspendLayout();
            this.panelSN.SuspendLayout();
            this.panelPin.SuspendLayout();
            this.SuspendLayout();
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Location = new System.Drawing.Point(53, 3);
            this.numericUpDownPort.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Size = new System.Drawing.Size(100, 24);
            this.numericUpDownPort.TabIndex = 0;
            this.numericUpDownPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 20);
            this.label1.Text = "Port:";
            // 
            // textBoxPIN
            // 
            this.textBoxPIN.Location = new System.Drawing.Point(53, 3);
            this.textBoxPIN.Name = "textBoxPIN";
            this.textBoxPIN.Size = new System.Drawing.Size(100, 23);
            this.textBoxPIN.TabIndex = 7;
            // 
            // textBoxSN
            // 
            this.textBoxSN.Location = new System.Drawing.Point(53, 3);
            this.textBoxSN.Name = "textBoxSN";
            this.textBoxSN.Size = new System.Drawing.Size(100, 23);
            this.textBoxSN.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 20);
            this.label2.Text = "PIN:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(15, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 20);
            this.label3.Text = "SN:";
            // 
            // panelPort
            // 
            this.panelPort.Controls.Add(this.numericUpDownPort);
            this.panelPort.Controls.Add(this.label1);
            this.panelPort.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPort.Location = new System.Drawing.Point(0, 0);
            this.panelPort.Name = "panelPort";
            this.panelPort.Size = new System.Drawing.Size(160, 30);
            // 
            // panelSN
            // 
            this.panelSN.Controls.Add(this.textBoxSN);
            this.panelSN.Controls.Add(this.label3);
            this.panelSN.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSN.Location = new System.Drawing.Point(0, 30);
            this.panelSN.Name = "panelSN";
            this.panelSN.Size = new System.Drawing.Size(160, 29);
            // 
            // panelPin
            // 
            this.panelPin.Controls.Add(this.textBoxPIN);
            this.panelPin.Controls.Add(this.label2);
            this.panelPin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPin.Location = new System.Drawing.Point(0, 59);
            this.panelPin.Name = "panelPin";
            this.panelPin.Size = new System.Drawing.Size(160, 30);
            // 
            // BluetoothControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelPin);
            this.Controls.Add(this.panelSN);
            this.Controls.Add(this.panelPort);
            this.Name = "BluetoothControl";
            this.Size = new System.Drawing.Size(160, 88);
            this.panelPort.ResumeLayout(false);
            this.panelSN.ResumeLayout(false);
            this.panelPin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private NumericUpDown numericUpDownPort;
        private Label label1;
        private TextBox textBoxPIN;
        private TextBox textBoxSN;
        private Label label2;
        private Label label3;
        private IContainer components;
        private Panel panelPort;
        private Panel panelSN;
        private Panel panelPin;
    }
}
