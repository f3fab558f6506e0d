/*
 * Main window of a sample app that loads a sensor driver from an assembly and connects or
 * disconnects the sensor through a single button. On first activation it takes the driver path
 * from the app config or a file dialog, retries until a sensor is created, and subscribes to the
 * sensor's connection state events. Button clicks start asynchronous Begin/End operations on the
 * sensor. The resulting states come back through the ConnectionStateChanged handler, which updates
 * the shared _state, the status label, the button and the interface list. All control updates go
 * through SafeInvoke so they run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Ssi.Interfaces.SensorProperties;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
	public class FormMain : Form
	{
		/// <summary>
		/// Mirrors the sensor's connection states, plus StopConnecting, which only this form sets
		/// while a connect is being cancelled.
		/// </summary>
		private enum State
		{
			Connecting,
			Connected,
			StopConnecting,
			Disconnecting,
			Disconnected,
			LinkDown
		}

		#region Member variables
		/// <summary>
		/// Decides what the connect button does. It starts as Disconnected, matching the designer's
		/// initial "Connect" and "Not connected" texts.
		/// </summary>
		private State _state = State.Disconnected;
		private ISensor _sensor;
		/// <summary>
		/// Holds the settings passed to the most recent BeginConnect.
		/// </summary>
		private ConnectionSettings _connectionParameter;
		/// <summary>
		/// Activated fires every time the form gains focus, so this flag limits driver loading to
		/// the first activation.
		/// </summary>
		private Boolean _firstActivated = true;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="FormMain"/> class
		/// </summary>
		public FormMain()
		{
			WindowState = FormWindowState.Maximized;
			InitializeComponent();
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Clean up all used resources.
		/// </summary>
		/// <param name="disposing"></param>
		/// <remarks>If the method is called
		/// <see cref="IDisposable.Dispose"/> every managed resource used by the class is
		/// cleaned up and every unmanaged resource created by the class is freed.
		/// If the method is called by and external member (disposing == false)
		/// then only the unmanaged resources created by the class are freed.</remarks>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_sensor != null)
				{
					// Unsubscribes before disposing so that no further state changes reach this
					// form.
					_sensor.ConnectionStateChanged -= SensorOnConnectionStateChanged;
					_sensor.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (_firstActivated)
			{
				_firstActivated = false;
				LoadDriverAndCreateSensor();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Closing needs confirmation; any answer other than Yes cancels the close.
			DialogResult result = MessageBox.Show("Do you want to quit the application now?",
				"Quit Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);
			if (result != DialogResult.Yes)
				e.Cancel = true;
		}
		#endregion

		#region Private helper methods

		/// <summary>
		/// Tries the configured path first. A config read failure is reported and treated like an
		/// empty setting. The loop repeats until a sensor exists: each failed load clears the path
		/// so the next pass asks through the file dialog.
		/// </summary>
		private void LoadDriverAndCreateSensor()
		{
			string driverAssemblyFile;
			try
			{
				driverAssemblyFile = GetDriverAssemblyPathFromConfigFileOrNull();
			}
			catch (Exception e)
			{
				driverAssemblyFile = null;
				MessageBox.Show(e.Message, "Failed get driver from app config", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			if (driverAssemblyFile == null)
			{
				MessageBox.Show("Please choose a driver assembly.", "Choose a driver",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}

			do
			{
				if (driverAssemblyFile == null)
				{
					DialogResult result = openDriverAssemblyDialog.ShowDialog();
					if (result != DialogResult.OK)
					{
						// Cancelling the dialog exits and returns early, so the subscription below
						// is skipped and _sensor stays null.
						Application.Exit();
						return;
					}
					driverAssemblyFile = openDriverAssemblyDialog.FileName;
				}
				try
				{
					_sensor = CreateSensor(driverAssemblyFile);

				}
				catch (Exception e)
				{
					driverAssemblyFile = null;
					_sensor = null;
					MessageBox.Show(e.Message, "Failed to load driver", 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			} while (_sensor == null);
			_sensor.ConnectionStateChanged += SensorOnConnectionStateChanged;
		}

		private ISensor CreateSensor(string driverAssemblyFile)
		{
			IDriverManager driverManager = new DriverManager(IsvDetails.Developer);
			var assembly = Assembly.LoadFrom(driverAssemblyFile);
			// Only the first driver information returned for the assembly is used. Any exception
			// from loading through creation propagates to the caller's retry loop.
			var driverInformation = driverManager.RegisterDriverAssembly(assembly)[0];
			var driver = driverManager.CreateDriver(driverInformation);
			return driver.CreateSensor();
		}

		private string GetDriverAssemblyPathFromConfigFileOrNull()
		{
			var config = AppConfig.Load();
			string driverPath = config.DriverAssembly;
			// Null and empty both become null, so the caller needs only a null check.
			if (String.IsNullOrEmpty(driverPath))
				return null;
			return driverPath;
		}
		
		/// <summary>
		/// Sensor states map one to one onto form states, and a value not listed leaves _state
		/// unchanged. The interface list is rebuilt after every notification.
		/// </summary>
		private void SensorOnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
		{
			switch (e.ConnectionState)
			{
				case ConnectionState.Connected:
					SetState(State.Connected);
					break;
				case ConnectionState.Disconnected:
					SetState(State.Disconnected);
					break;
				case ConnectionState.Connecting:
					SetState(State.Connecting);
					break;
				case ConnectionState.Disconnecting:
					SetState(State.Disconnecting);
					break;
				case ConnectionState.LinkDown:
					SetState(State.LinkDown);
					break;
			}
			RefreshInterfaces();
		}

		/// <summary>
		/// The action depends on _state. From Disconnected it asks for connection settings and
		/// connects. From Connecting it cancels. From Connected or LinkDown it asks for a
		/// disconnect mode. In StopConnecting or Disconnecting it does nothing; the button is
		/// disabled in those states.
		/// </summary>
		private void ButtonConnectOnClick(object sender, EventArgs e)
		{
			try
			{
				switch (_state)
				{
					case State.Disconnected:
						using (var formConnect = new FormConnect(_sensor))
						{
							if (formConnect.ShowDialog() == DialogResult.OK)
							{
								// Set before BeginConnect so the button reads "Stop" at once,
								// before the sensor reports Connecting.
								SetState(State.Connecting);
								ConnectionType connectionType = formConnect.ConnectionType;
								IEnumerable<IConnectionParameter> connectionParameters = formConnect.ConnectionParameters;
								_connectionParameter = new ConnectionSettings(connectionType, connectionParameters);
								_sensor.BeginConnect(_connectionParameter, OnConnectCompleted);
							}
							else
							{
								SetState(State.Disconnected);
							}
						}
						break;
					case State.Connecting:
						SetState(State.StopConnecting);
						_sensor.BeginCancelConnect(OnCancelConnectCompleted);
						break;
					case State.Connected:
					case State.LinkDown:
						using (var formDisconnect = new FormDisconnect(_sensor))
						{
							if (formDisconnect.ShowDialog() == DialogResult.OK)
							{
								SetState(State.Disconnecting);
								DisconnectMode disconnectMode = formDisconnect.DisconnectMode;
								_sensor.BeginDisconnect(disconnectMode, OnDisconnectCompleted);
							}
							else
							{
								// Re-applies the current state to refresh the label and button
								// after the dialog was dismissed.
								SetState(_state);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// A failure in a dialog or a Begin call falls back to Disconnected. The exception
				// message serves as the title's operation text, so the title reads "<message>
				// failed".
				SetState(State.Disconnected);
				ShowErrorMessage(ex, ex.Message);
			}
		}

		/// <summary>
		/// The completion callbacks only finish the operation and report failures; the new state
		/// arrives through SensorOnConnectionStateChanged.
		/// </summary>
		private void OnDisconnectCompleted(IAsyncResult asyncResult)
		{
			try
			{
				_sensor.EndDisconnect(asyncResult);
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex, "Disconnect");
			}
		}

		private void OnCancelConnectCompleted(IAsyncResult asyncResult)
		{
			try
			{
				_sensor.EndCancelConnect(asyncResult);
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex, "Cancel Connection");
			}
		}

		private void OnConnectCompleted(IAsyncResult asyncResult)
		{
			try
			{
				_sensor.EndConnect(asyncResult);
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex, "Connect");
			}
		}

		/// <summary>
		/// The title is built from the operation, e.g. "Connect" gives "Connect failed".
		/// </summary>
		private void ShowErrorMessage(Exception ex, string operation)
		{
			MessageBox.Show(ex.Message, String.Format("{0} failed", operation));
		}

		private void ListViewInterfacesOnItemActivate(object sender, EventArgs e)
		{
			if (listViewInterfaces.FocusedItem == null)
				return;
			// Tag holds the InterfaceConfiguration stored by RefreshInterfaces; `as` yields null
			// for any other tag.
			var tag = listViewInterfaces.FocusedItem.Tag as InterfaceConfiguration;
			using (FormInterface formInterface = new FormInterface(_sensor, tag))
			{
				formInterface.ShowDialog();
			}
		}

		/// <summary>
		/// Refreshes the list of interfaces supported by the connected sensor.
		/// </summary>
		private void RefreshInterfaces()
		{
			// Update the UI on the UI-thread
			this.SafeInvoke(() =>
			{
				// Clearing first ensures the list is empty in every state except Connected.
				listViewInterfaces.Items.Clear();
				if (_sensor == null || _sensor.ConnectionState != ConnectionState.Connected)
					return;
				// Each configured interface is listed only if the current sensor supports it.
				foreach (InterfaceConfiguration configuration in App.Interfaces)
				{
					if (configuration.IsSupported(_sensor))
					{
						listViewInterfaces.Items.Add(new ListViewItem {Text = configuration.Name, Tag = configuration});
					}
				}
			});
		}

		private void SetState(State state)
		{
			_state = state;

			// Enables the button first; only StopConnecting and Disconnecting disable it again.
			// Those two states and LinkDown keep the previous button text.
			SetButtonEnabled(true);
			switch (state)
			{
				case State.Connected:
					// The name comes from the Name property, else the Model property, else an
					// empty string. "Unknown" remains only when the sensor offers no
					// sensor-properties interface.
					string sensorName = "Unknown";
					var sensorProperties =
						_sensor.GetInterface<ISsiSensorProperties>(new InterfaceType<ISsiSensorProperties>("SensorProperties"));
					if (sensorProperties != null)
					{
						var nameProperty = sensorProperties.GetProperty<ISensorNameProperty>(SensorPropertyType.Name);
						if (nameProperty != null)
						{
							sensorName = nameProperty.Value;
						}
						else
						{
							var modelProperty = sensorProperties.GetProperty<ISensorModelProperty>(
								SensorPropertyType.Model);
							string modelName = string.Empty;
							if (modelProperty != null)
							{
								modelName = modelProperty.Value;
							}
							sensorName = modelName;
						}
					}
					SetStatus(String.Format("Connected: {0}", sensorName));
					SetButtonText("Disconnect");
					break;
				case State.Connecting:
					SetStatus("Connecting ...");
					SetButtonText("Stop");
					break;
				case State.Disconnected:
					SetStatus("Not connected");
					SetButtonText("Connect");
					SetButtonEnabled(true);
					break;
				case State.StopConnecting:
					SetStatus("Stopping");
					SetButtonEnabled(false);
					break;
				case State.Disconnecting:
					SetStatus("Disconnecting");
					SetButtonEnabled(false);
					break;
				case State.LinkDown:
					SetStatus("Link down");
					SetButtonEnabled(true);
					break;
			}
		}

		private void SetButtonEnabled(bool enabled)
		{
			// Marshals through the button rather than the form, unlike the other UI setters.
			this.buttonConnect.SafeInvoke(() => buttonConnect.Enabled = enabled);
		}

		private void SetButtonText(string text)
		{
			// Update the UI on the UI-thread
			this.SafeInvoke(() => buttonConnect.Text = text);
		}

		private void SetStatus(string status)
		{
			// Update the UI on the UI-thread
			this.SafeInvoke(() => labelStatus.Text = status);
		}

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.ListView listViewInterfaces;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.OpenFileDialog openDriverAssemblyDialog;

		/// <summary>
		/// Lays out a top panel holding the button and the status label, and a filling panel
		/// holding the interface list. The file dialog is filtered to .dll files.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.labelStatus = new System.Windows.Forms.Label();
			this.listViewInterfaces = new System.Windows.Forms.ListView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.openDriverAssemblyDialog = new System.Windows.Forms.OpenFileDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonConnect
			// 
			this.buttonConnect.Location = new System.Drawing.Point(3, 3);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(85, 23);
			this.buttonConnect.TabIndex = 0;
			this.buttonConnect.Text = "Connect";
			this.buttonConnect.Click += new System.EventHandler(this.ButtonConnectOnClick);
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelStatus.Location = new System.Drawing.Point(94, 5);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(195, 20);
			this.labelStatus.Text = "Not connected";
			// 
			// listViewInterfaces
			// 
			this.listViewInterfaces.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewInterfaces.Location = new System.Drawing.Point(0, 0);
			this.listViewInterfaces.Name = "listViewInterfaces";
			this.listViewInterfaces.Size = new System.Drawing.Size(292, 202);
			this.listViewInterfaces.TabIndex = 2;
			this.listViewInterfaces.ItemActivate += new System.EventHandler(this.ListViewInterfacesOnItemActivate);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonConnect);
			this.panel1.Controls.Add(this.labelStatus);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(292, 28);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.listViewInterfaces);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 28);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(292, 202);
			// 
			// openDriverAssemblyDialog
			// 
			this.openDriverAssemblyDialog.Filter = "Driver assemblies|*.dll";
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(292, 230);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.Text = "SSI - Sample App";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
