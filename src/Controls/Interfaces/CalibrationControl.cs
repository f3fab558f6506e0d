/*
 * Lets the user pick one of the calibrations the interface offers and hands it to the nested
 * CalibrationUserControl. The constructor fills the combo box from a fixed list of candidate
 * types, keeping only those for which HasCalibration is true. If a calibration is already active,
 * it is selected and the combo box is locked. ActiveCalibrationTypeChanged unlocks the box only
 * when the active type becomes None. The subscription is removed in Dispose.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
  internal class CalibrationControl : System.Windows.Forms.UserControl
  {
    private readonly ISsiCalibration _interface;

    #region UI

    private IContainer components;
    private System.Windows.Forms.Label labelCalibrationTypes;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.ComboBox comboBoxCalibrationTypes;
    private Calibration.CalibrationUserControl calibrationUserControl;

    #endregion

    public CalibrationControl(ISsiCalibration calibration)
    {
      InitializeComponent();

      _interface = calibration;
      // The handler only toggles Enabled, so subscribing before the list is filled is harmless.
      _interface.ActiveCalibrationTypeChanged += InterfaceOnActiveCalibrationTypeChanged;

      comboBoxCalibrationTypes.Items.Clear();
      foreach (var type in SupportedCalibrationTypes())
      {
        if (_interface.HasCalibration(type))
          comboBoxCalibrationTypes.Items.Add(type);
      }

      // With no available types nothing is selected, so no calibration is passed to the child
      // control.
      if (comboBoxCalibrationTypes.Items.Count > 0)
      {
        // Either selection raises SelectedIndexChanged, which loads that calibration into the
        // child control.
        if (_interface.ActiveCalibrationType == CalibrationType.None)
          comboBoxCalibrationTypes.SelectedIndex = 0;
        else
        {
          comboBoxCalibrationTypes.SelectedItem = _interface.ActiveCalibrationType;
          comboBoxCalibrationTypes.Enabled = false;
        }
      }
    }

    private void InterfaceOnActiveCalibrationTypeChanged(object sender, CalibrationTypeEventArgs e)
    {
      this.SafeInvoke(delegate
      {
        comboBoxCalibrationTypes.Enabled = e.CalibrationType == CalibrationType.None;
      });
    }

    /// <summary>
    /// The yield order sets the combo box order; the constructor drops types the interface lacks.
    /// </summary>
    private static IEnumerable<CalibrationType> SupportedCalibrationTypes()
    {
      yield return CalibrationType.TiltSensorCalibration;
      yield return CalibrationType.MagnetometerCalibration;
      yield return CalibrationType.MagnetometerAlignment;
      yield return CalibrationTypeTotalStation.Compensator;
      yield return CalibrationTypeTotalStation.CollimationError;
      yield return CalibrationTypeTotalStation.TrunnionAxisError;
      yield return CalibrationTypeTotalStation.Autolock;
      yield return CalibrationTypeTotalStation.AutolockAutomatic;
      yield return CalibrationTypeTotalStation.GreenHighPowerLaser;
    }

    private void comboBoxCalibrationTypes_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Items hold boxed CalibrationType values, so the cast unboxes the selected one.
      var selectedCalibrationType = (CalibrationType)comboBoxCalibrationTypes.SelectedItem;
      calibrationUserControl.SetCalibration(_interface.GetCalibration(selectedCalibrationType));
    }

    #region UI

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      // Detaching keeps the interface from holding a reference to this control and calling the
      // handler after disposal.
      if (disposing)
      {
        _interface.ActiveCalibrationTypeChanged -= InterfaceOnActiveCalibrationTypeChanged;
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelCalibrationTypes = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.comboBoxCalibrationTypes = new System.Windows.Forms.ComboBox();
      this.calibrationUserControl = new Calibration.CalibrationUserControl();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelCalibrationTypes
      // 
      this.labelCalibrationTypes.Location = new System.Drawing.Point(3, 6);
      this.labelCalibrationTypes.Name = "labelCalibrationTypes";
      this.labelCalibrationTypes.Size = new System.Drawing.Size(118, 20);
      this.labelCalibrationTypes.Text = "Calibration Types: ";
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.SystemColors.Control;
      this.panel1.Controls.Add(this.comboBoxCalibrationTypes);
      this.panel1.Controls.Add(this.labelCalibrationTypes);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(867, 33);
      // 
      // comboBoxCalibrationTypes
      // 
      this.comboBoxCalibrationTypes.Location = new System.Drawing.Point(127, 3);
      this.comboBoxCalibrationTypes.Name = "comboBoxCalibrationTypes";
      this.comboBoxCalibrationTypes.Size = new System.Drawing.Size(135, 23);
      this.comboBoxCalibrationTypes.TabIndex = 3;
      this.comboBoxCalibrationTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxCalibrationTypes_SelectedIndexChanged);
      // 
      // calibrationUserControl
      // 
      this.calibrationUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.calibrationUserControl.Location = new System.Drawing.Point(0, 33);
      this.calibrationUserControl.Name = "calibrationUserControl";
      this.calibrationUserControl.Size = new System.Drawing.Size(867, 306);
      this.calibrationUserControl.TabIndex = 2;
      // 
      // CalibrationControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.calibrationUserControl);
      this.Controls.Add(this.panel1);
      this.Name = "CalibrationControl";
      this.Size = new System.Drawing.Size(867, 339);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
