/*
 * Shows the values a calibration result step computed and the step's state, and passes Confirm and
 * Cancel clicks on to the step. ShowStep refills both boxes from the step. It runs once when the
 * step is assigned and again through SafeInvoke on every StateChanged, so the values are re-read
 * on each change. Dispose removes the handler when a step was set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.Calibration
{
    /// <summary>
    /// The result step: shows the values computed, one a line, and the step's state; Confirm
    /// accepts them.
    /// </summary>
    public class CalibrationStepControlResult : CalibrationStepControl
    {
        #region UI
        private IContainer components;
        private System.Windows.Forms.TextBox textBoxValues;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxState;
        #endregion

        public CalibrationStepControlResult()
        {
            InitializeComponent();
        }

        protected override void OnAfterParameterAssigned()
        {
            CalibrationStep.StateChanged += OnStateChanged;
            ShowStep();
        }

        /// <summary>
        /// Unlike the manual step control, this ignores e.State and re-reads the whole step through
        /// ShowStep.
        /// </summary>
        private void OnStateChanged(object sender, CalibrationStateChangedEventArgs e)
        {
            // The values are computed by the time the step's state changes.
            this.SafeInvoke(ShowStep);
        }

        /// <summary>
        /// Rebuilds the values box from scratch. Each entry becomes its key, then ": ", then its
        /// value formatted as an angle, so a key "X" gives a line starting "X: ". An empty Values
        /// leaves the box blank. The cast throws if the step is not an ICalibrationStepResult.
        /// </summary>
        private void ShowStep()
        {
            var step = (ICalibrationStepResult)CalibrationStep;
            textBoxValues.Lines = step.Values.Select(v => v.Key + ": " + Units.Angles.Format(v.Value)).ToArray();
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
            if (disposing)
            {
                // The handler is added only in OnAfterParameterAssigned, so nothing needs removing
                // when no step was assigned.
                if (CalibrationStep != null)
                {
                    CalibrationStep.StateChanged -= OnStateChanged;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxValues = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxState = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxValues
            // 
            this.textBoxValues.Location = new System.Drawing.Point(123, 3);
            this.textBoxValues.Multiline = true;
            this.textBoxValues.Name = "textBoxValues";
            this.textBoxValues.ReadOnly = true;
            this.textBoxValues.Size = new System.Drawing.Size(220, 40);
            this.textBoxValues.TabIndex = 0;
            this.textBoxValues.WordWrap = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 20);
            this.label1.Text = "Result:";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(3, 49);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(72, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Confirm";
            this.buttonOK.Click += new System.EventHandler(this.ButtonOkOnClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(81, 49);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelOnClick);
            // 
            // textBoxState
            // 
            this.textBoxState.Location = new System.Drawing.Point(159, 46);
            this.textBoxState.Name = "textBoxState";
            this.textBoxState.ReadOnly = true;
            this.textBoxState.Size = new System.Drawing.Size(100, 23);
            this.textBoxState.TabIndex = 3;
            // 
            // CalibrationStepControlResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxState);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxValues);
            this.Name = "CalibrationStepControlResult";
            this.Size = new System.Drawing.Size(350, 73);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
