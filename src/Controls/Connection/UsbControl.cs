/*
 * Collects an optional PIN and serial number for a USB connection and turns each non-empty entry
 * into a connection parameter that the sensor creates. The constructor shows each input panel only
 * when the sensor reports that parameter as supported for USB. ConnectionParameters reads the text
 * boxes when the sequence is enumerated.
 */
using System.Collections.Generic;

using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection
{
	internal class UsbControl : System.Windows.Forms.UserControl, IConnectionControl
	{
		private readonly ISensor _sensor;

		#region UI
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxPIN;
		private System.Windows.Forms.TextBox textBoxSN;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panelSN;
		private System.Windows.Forms.Panel panelPin;
		#endregion

		public UsbControl(ISensor sensor)
		{
			InitializeComponent();

			_sensor = sensor;

			// A hidden panel's text box is never filled in, so it stays empty and adds no
			// parameter.
			panelPin.Visible = _sensor.IsSupported(ConnectionType.Usb, ConnectionParameterType.Pin);
			panelSN.Visible = _sensor.IsSupported(ConnectionType.Usb, ConnectionParameterType.SerialNumber);
		}

		#region UI
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
      this.textBoxPIN = new System.Windows.Forms.TextBox();
      this.textBoxSN = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.panelSN = new System.Windows.Forms.Panel();
      this.panelPin = new System.Windows.Forms.Panel();
      this.panelSN.SuspendLayout();
      this.panelPin.SuspendLayout();
      this.SuspendLayout();
      // 
      // textBoxPIN
      // 
      this.textBoxPIN.Location = new System.Drawing.Point(45, 4);
      this.textBoxPIN.Name = "textBoxPIN";
      this.textBoxPIN.Size = new System.Drawing.Size(100, 23);
      this.textBoxPIN.TabIndex = 11;
      // 
      // textBoxSN
      // 
      this.textBoxSN.Location = new System.Drawing.Point(45, 3);
      this.textBoxSN.Name = "textBoxSN";
      this.textBoxSN.Size = new System.Drawing.Size(100, 23);
      this.textBoxSN.TabIndex = 10;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(3, 7);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(36, 20);
      this.label2.Text = "PIN:";
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(7, 6);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(32, 20);
      this.label3.Text = "SN:";
      // 
      // panelSN
      // 
      this.panelSN.Controls.Add(this.textBoxSN);
      this.panelSN.Controls.Add(this.label3);
      this.panelSN.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelSN.Location = new System.Drawing.Point(0, 0);
      this.panelSN.Name = "panelSN";
      this.panelSN.Size = new System.Drawing.Size(150, 30);
      // 
      // panelPin
      // 
      this.panelPin.Controls.Add(this.textBoxPIN);
      this.panelPin.Controls.Add(this.label2);
      this.panelPin.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelPin.Location = new System.Drawing.Point(0, 30);
      this.panelPin.Name = "panelPin";
      this.panelPin.Size = new System.Drawing.Size(150, 32);
      // 
      // UsbControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.panelPin);
      this.Controls.Add(this.panelSN);
      this.Name = "UsbControl";
      this.Size = new System.Drawing.Size(150, 60);
      this.panelSN.ResumeLayout(false);
      this.panelPin.ResumeLayout(false);
      this.ResumeLayout(false);
			}
		#endregion

		#region IConnectionControl
		public ConnectionType ConnectionType
		{
			get{ return ConnectionType.Usb; }
		}

		/// <summary>
		/// Iterator: the boxes are read on each enumeration, not when the property is read; empty
		/// boxes are skipped, so the sequence can be empty, and the PIN comes before the serial
		/// number.
		/// </summary>
		public IEnumerable<IConnectionParameter> ConnectionParameters
		{
			get
			{
				if (! string.IsNullOrEmpty(textBoxPIN.Text))
				{
          // The cast expects the sensor to return the matching parameter interface; any other type
          // throws InvalidCastException during enumeration.
          var connectionParameterPin = (IConnectionParameterPin)_sensor.CreateConnectionParameter(ConnectionParameterType.Pin);
          connectionParameterPin.Pin = textBoxPIN.Text;
					yield return connectionParameterPin;
				}

				if (! string.IsNullOrEmpty(textBoxSN.Text))
				{
          var connectionParameterSerialNumber = (IConnectionParameterSerialNumber)_sensor.CreateConnectionParameter(ConnectionParameterType.SerialNumber);
					connectionParameterSerialNumber.SerialNumber = textBoxSN.Text;
					yield return connectionParameterSerialNumber;
				}
			}
		}
		#endregion
	}
}
