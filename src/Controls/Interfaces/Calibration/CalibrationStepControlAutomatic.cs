/*
 * Shows an automatic calibration step and drives it. After Init, it displays the step's automatic
 * action and state, keeps the state box updated from the step's StateChanged event, and passes the
 * Confirm and Cancel clicks on to the step.
 */
using System;
using System.ComponentModel;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.Calibration
{
  public class CalibrationStepControlAutomatic : CalibrationStepControl
  {
    #region UI
    private IContainer components;
    private System.Windows.Forms.TextBox textBoxAutomaticAction;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.TextBox textBoxState;
    #endregion

    public CalibrationStepControlAutomatic()
    {
      InitializeComponent();
    }

    protected override void OnAfterParameterAssigned()
    {
      // The subscription comes before the current State is read, so a change between the two still
      // reaches the box; the handler's update is wrapped in SafeInvoke.
      CalibrationStep.StateChanged += delegate(object sender, CalibrationStateChangedEventArgs e)
                                        {
                                          this.SafeInvoke(delegate { textBoxState.Text = e.State.ToString(); });
                                        };
      // Throws InvalidCastException if the step is not automatic, after the handler above is
      // already attached.
      var step = (ICalibrationStepAutomatic)CalibrationStep;
      textBoxAutomaticAction.Text = step.AutomaticAction.ToString();
      textBoxState.Text = step.State.ToString();
    }

    private void ButtonOkOnClick(object sender, EventArgs e)
    {
      CalibrationStep.Confirm();
    }

    private void ButtonCancelOnClick(object sender, EventArgs e)
    {
      CalibrationStep.Cancel();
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
      this.textBoxAutomaticAction = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.textBoxState = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // textBoxAutomaticAction
      // 
      this.textBoxAutomaticAction.Location = new System.Drawing.Point(123, 3);
      this.textBoxAutomaticAction.Name = "textBoxAutomaticAction";
      this.textBoxAutomaticAction.Size = new System.Drawing.Size(136, 23);
      this.textBoxAutomaticAction.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(3, 6);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(114, 20);
      this.label1.Text = "Automatic Action:";
      // 
      // buttonOK
      // 
      this.buttonOK.Location = new System.Drawing.Point(3, 35);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(72, 23);
      this.buttonOK.TabIndex = 4;
      this.buttonOK.Text = "Confirm";
      this.buttonOK.Click += new System.EventHandler(this.ButtonOkOnClick);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point(81, 35);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(72, 23);
      this.buttonCancel.TabIndex = 5;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelOnClick);
      // 
      // textBoxState
      // 
      this.textBoxState.Location = new System.Drawing.Point(159, 32);
      this.textBoxState.Name = "textBoxState";
      this.textBoxState.Size = new System.Drawing.Size(100, 23);
      this.textBoxState.TabIndex = 3;
      // 
      // CalibrationStepControlAutomatic
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.textBoxState);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.textBoxAutomaticAction);
      this.Name = "CalibrationStepControlAutomatic";
      this.Size = new System.Drawing.Size(265, 59);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
