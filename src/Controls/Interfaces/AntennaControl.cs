/*
 * Reads the antenna of a chosen type from a GNSS interface and, for an external antenna, lets the
 * user edit its ID and serial number and write it back. The combo box is filled from the
 * interface's supported antenna types. Get starts an asynchronous read, and its callback fills the
 * panel through SafeInvoke. The external antenna returned by a Get is kept and edited in place by
 * Set, which is shown only after such a Get. Progress and errors go to the base class's status
 * methods.
 */
using System;

using Brimeto.Ssi.Interfaces.Gnss.Antenna;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
	internal class AntennaControl : StatusControl
	{
		private readonly ISsiAntenna _interface;
	  /// <summary>
	  /// External antenna from the last Get; Set writes the edited ID and serial number into this
	  /// same object.
	  /// </summary>
	  private IAntennaExternal _antennaExternal;

		#region UI
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonGet;
		private System.Windows.Forms.ComboBox comboBoxAntennaTypes;
		private System.Windows.Forms.Label labelID;
		private System.Windows.Forms.Label labelSN;
		private System.Windows.Forms.NumericUpDown numericUpDownID;
		private System.Windows.Forms.TextBox textBoxSN;
		private System.Windows.Forms.Button buttonSet;
		private System.Windows.Forms.Panel panel;
		#endregion

		public AntennaControl(ISsiAntenna antenna)
		{
			_interface = antenna;

      InitializeComponent();

			comboBoxAntennaTypes.Items.Clear();
			foreach (AntennaType antennaType in _interface.ListSupportedAntennaTypes())
				comboBoxAntennaTypes.Items.Add(antennaType);

			// Requires at least one supported type. Moving from no selection to index 0 raises
			// SelectedIndexChanged, so the ID box's read-only state is set here too.
			comboBoxAntennaTypes.SelectedIndex = 0;
      // With the default minimum of 0, IDs must lie in 0..1000; a device ID of 1500 makes the
      // Value assignment in the callback throw, and that is reported as a failed Get.
      numericUpDownID.Maximum = 1000;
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
		
		private void ButtonGetOnClick(object sender, EventArgs e)
		{
			string command = "Getting " + comboBoxAntennaTypes.SelectedItem;
		  SetStatusBegin(command);

			try
			{
				// Only errors raised while starting the call are caught here; errors from the
				// operation itself come out of EndGetAntenna in the callback.
				_interface.BeginGetAntenna((AntennaType) comboBoxAntennaTypes.SelectedItem, OnGetAntennaCompleted);
			}
			catch(Exception ex)
			{
				SetStatusFail(command, ex);
			}
		}

		private void OnGetAntennaCompleted(IAsyncResult ar)
		{
			this.SafeInvoke(() =>
			{
				// Rebuilt from the current selection, so it can name a different type if the user
				// changed the combo box while the call ran.
				string command = "Getting " + comboBoxAntennaTypes.SelectedItem;
				try
				{
					IAntenna antenna = _interface.EndGetAntenna(ar);

					panel.Visible = true;

					// Types other than Internal and External leave the fields as they were but
					// still report success.
					switch (antenna.Type)
					{
						case AntennaType.Internal:
							// controls currently enabled/disabled for the internal antenna
							var antennaInternal = (IAntennaInternal)antenna;
							numericUpDownID.Value = antennaInternal.ID;
							numericUpDownID.Enabled = false;
							textBoxSN.Enabled = false;
							textBoxSN.Text = antennaInternal.SerialNumber;

							buttonSet.Visible = false;
							break;
						case AntennaType.External:
							// controls currently enabled/disabled for the external antenna
							_antennaExternal = (IAntennaExternal)antenna;

							numericUpDownID.Value = _antennaExternal.ID;
							numericUpDownID.Enabled = true;

							textBoxSN.Enabled = true;
							textBoxSN.Text = _antennaExternal.SerialNumber;

							buttonSet.Visible = true;
							break;
					}
					SetStatusSuccess(command);
				}
				catch (Exception ex)
				{
					SetStatusFail(command, ex);
				}
			});
    }

		/// <summary>
		/// Also runs from the constructor's initial selection, so a supported type other than
		/// Internal or External throws while the control is being built.
		/// </summary>
		private void ComboBoxAntennaTypesOnSelectedIndexChanged(object sender, EventArgs e)
		{
			var type = (AntennaType) comboBoxAntennaTypes.SelectedItem;
			
			switch (type)
			{
				case AntennaType.Internal:
					numericUpDownID.ReadOnly = true;
					break;

				case AntennaType.External:
					numericUpDownID.ReadOnly = false;
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void ButtonSetAntennaOnClick(object sender, EventArgs e)
		{
			string command = "Setting " + comboBoxAntennaTypes.SelectedItem;
			SetStatusBegin(command);
			try
			{
			  // The decimal value is cast to int, and the antenna object is changed before the
			  // call starts, so it keeps the new values even if the Set fails.
			  _antennaExternal.ID = (int) numericUpDownID.Value;
			  _antennaExternal.SerialNumber = textBoxSN.Text;

				_interface.BeginSetAntenna(_antennaExternal, OnSetAntennaCompleted);
			}
			catch (Exception ex)
			{
				SetStatusFail(command, ex);
			}
		}

		private void OnSetAntennaCompleted(IAsyncResult ar)
		{
			this.SafeInvoke(() =>
			{
				string command = "Setting " + comboBoxAntennaTypes.SelectedItem;
				try
				{
					_interface.EndSetAntenna(ar);

					SetStatusSuccess(command);
				}
				catch (Exception ex)
				{
					SetStatusFail(command, ex);
				}
			});
		}

    private void InitializeComponent()
    {
      this.buttonGet = new System.Windows.Forms.Button();
      this.comboBoxAntennaTypes = new System.Windows.Forms.ComboBox();
      this.labelID = new System.Windows.Forms.Label();
      this.labelSN = new System.Windows.Forms.Label();
      this.numericUpDownID = new System.Windows.Forms.NumericUpDown();
      this.textBoxSN = new System.Windows.Forms.TextBox();
      this.buttonSet = new System.Windows.Forms.Button();
      this.panel = new System.Windows.Forms.Panel();
      this.panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonGet
      // 
      this.buttonGet.Location = new System.Drawing.Point(12, 30);
      this.buttonGet.Name = "buttonGet";
      this.buttonGet.Size = new System.Drawing.Size(64, 23);
      this.buttonGet.TabIndex = 2;
      this.buttonGet.Text = "Get";
      this.buttonGet.Click += new System.EventHandler(this.ButtonGetOnClick);
      // 
      // comboBoxAntennaTypes
      // 
      this.comboBoxAntennaTypes.Location = new System.Drawing.Point(12, 3);
      this.comboBoxAntennaTypes.Name = "comboBoxAntennaTypes";
      this.comboBoxAntennaTypes.Size = new System.Drawing.Size(133, 23);
      this.comboBoxAntennaTypes.TabIndex = 1;
      this.comboBoxAntennaTypes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAntennaTypesOnSelectedIndexChanged);
      // 
      // labelID
      // 
      this.labelID.Location = new System.Drawing.Point(12, 6);
      this.labelID.Name = "labelID";
      this.labelID.Size = new System.Drawing.Size(27, 20);
      this.labelID.Text = "ID:";
      // 
      // labelSN
      // 
      this.labelSN.Location = new System.Drawing.Point(12, 30);
      this.labelSN.Name = "labelSN";
      this.labelSN.Size = new System.Drawing.Size(27, 20);
      this.labelSN.Text = "SN:";
      // 
      // numericUpDownID
      // 
      this.numericUpDownID.Location = new System.Drawing.Point(45, 2);
      this.numericUpDownID.Name = "numericUpDownID";
      this.numericUpDownID.Size = new System.Drawing.Size(100, 24);
      this.numericUpDownID.TabIndex = 3;
      // 
      // textBoxSN
      // 
      this.textBoxSN.Location = new System.Drawing.Point(45, 32);
      this.textBoxSN.Name = "textBoxSN";
      this.textBoxSN.Size = new System.Drawing.Size(100, 24);
      this.textBoxSN.TabIndex = 4;
      // 
      // buttonSet
      // 
      this.buttonSet.Location = new System.Drawing.Point(80, 30);
      this.buttonSet.Name = "buttonSet";
      this.buttonSet.Size = new System.Drawing.Size(64, 23);
      this.buttonSet.TabIndex = 5;
      this.buttonSet.Text = "Set";
      this.buttonSet.Visible = false;
      this.buttonSet.Click += new System.EventHandler(this.ButtonSetAntennaOnClick);
      // 
      // panel
      // 
      this.panel.BackColor = System.Drawing.SystemColors.Control;
      this.panel.Controls.Add(this.numericUpDownID);
      this.panel.Controls.Add(this.textBoxSN);
      this.panel.Controls.Add(this.labelID);
      this.panel.Controls.Add(this.labelSN);
      this.panel.Location = new System.Drawing.Point(0, 56);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(163, 59);
      this.panel.Visible = false;
      // 
      // AntennaControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.panel);
      this.Controls.Add(this.comboBoxAntennaTypes);
      this.Controls.Add(this.buttonGet);
      this.Controls.Add(this.buttonSet);
      this.Name = "AntennaControl";
      this.Size = new System.Drawing.Size(259, 144);
      this.panel.ResumeLayout(false);
      this.ResumeLayout(false);
		}
		#endregion
	}
}
