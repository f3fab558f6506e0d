/*
 * Base control for a single calibration step. Init stores the step and then calls the
 * OnAfterParameterAssigned hook, so subclasses build their display from CalibrationStep there
 * rather than in their constructor.
 */
using Brimeto.Ssi.Interfaces.Calibration;
using System.ComponentModel;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.Calibration
{
  public class CalibrationStepControl : System.Windows.Forms.UserControl
  {
    #region UI
    private IContainer components;
    #endregion

    public CalibrationStepControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Null until Init runs; only this class can assign it.
    /// </summary>
    protected ICalibrationStep CalibrationStep { get; private set; }

    protected virtual void OnAfterParameterAssigned()
    {
    }

    /// <summary>
    /// The hook runs on every call, after the step is stored.
    /// </summary>
    public void Init(ICalibrationStep calibrationStep)
    {
      CalibrationStep = calibrationStep;

      OnAfterParameterAssigned();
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
      this.SuspendLayout();
      // 
      // CalibrationStepControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Name = "CalibrationStepControl";
      this.Size = new System.Drawing.Size(97, 59);
      this.ResumeLayout(false);
    }
    #endregion

  }
}
