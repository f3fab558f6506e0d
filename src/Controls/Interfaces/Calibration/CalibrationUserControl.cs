/*
 * Shows a calibration, lets the user run it and reports the outcome in the inherited status bar.
 * SetCalibration stores a calibration container and rebuilds the view: one step control per
 * calibration step, the ignore-warning check box, and a requirement label for slope-distance and
 * vertical-angle limits. Clicking the run button gathers the supported parameters and starts an
 * asynchronous run; the completion callback ends it and sets success or failure status. The run
 * button starts disabled in the designer code and is enabled only by Init, so no run can begin
 * before a calibration is set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;
using Brimeto.Ssi.Components.Core.Formats;
using System.Collections.Generic;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.Calibration
{
    internal class CalibrationUserControl : StatusControl
    {
        /// <summary>
        /// Null until SetCalibration is called; Init, the click handler and the completion callback
        /// all dereference it.
        /// </summary>
        private CalibrationContainer _calibration;
        private System.ComponentModel.IContainer components;
        private Button buttonRunCalibration;
        private Panel panelRunCalibration;
        private Panel panelCalibrationStepControls;
        private CheckBox cbIgnoreWarning;
        private Label label1;
            
        public CalibrationUserControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // DeInit only runs when a calibration was set, matching the pairing in
                // SetCalibration.
                if (_calibration != null)
                {
                    DeInit();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the calibration.
        /// </summary>
        public void SetCalibration(CalibrationContainer calibration)
        {
            // Releases the previous calibration before it is replaced, so each Init is paired with
            // a DeInit.
            if (_calibration != null) DeInit();

            _calibration = calibration;

            Init();
        }

        /// <summary>
        /// Deinit.
        /// </summary>
        private void DeInit()
        {
        }

        /// <summary>
        /// Completes the init.
        /// </summary>
        private void Init()
        {
            PopulateSteps();
            buttonRunCalibration.Enabled = true;

            // The check box is both disabled and hidden when the calibration has no ignore-warning
            // parameter, and GetParameter checks the same support flag.
            cbIgnoreWarning.Enabled = _calibration.IsSupported(CalibrationParameterType.IgnoreWarning);
            cbIgnoreWarning.Visible = cbIgnoreWarning.Enabled;

            List<string> texts = new List<string>();
            bool hasRequirements = false;
            foreach (CalibrationRequirementType calReq in _calibration.ListSupportedCalibrationRequirementTypes())
            {
                if (calReq == CalibrationRequirementTypeTotalstation.SlopeDistance)
                {
                    // Slope-distance limits are shown in metres with two decimals, for example "
                    // SD: 1.50 - 100.00".
                    UnitsDistance uDist = new UnitsDistance(DistanceTypes.MetricMeter, 2);
                    ICalibrationRequirementSlopeDistance req = _calibration.GetCalibrationRequirement<ICalibrationRequirementSlopeDistance>(CalibrationRequirementTypeTotalstation.SlopeDistance);
                    texts.Add(string.Format(" SD: {0} - {1}", uDist.Format(req.SlopeDistanceMin), uDist.Format(req.SlopeDistanceMax)));
                    hasRequirements = true;
                }
                if (calReq == CalibrationRequirementTypeTotalstation.VerticalAngle)
                {
                    // Vertical-angle limits are shown as decimal angles with two decimals.
                    UnitsAngle uAngl = new UnitsAngle(AngleTypes.Decimal, 2);
                    ICalibrationRequirementVerticalAngle req = _calibration.GetCalibrationRequirement<ICalibrationRequirementVerticalAngle>(CalibrationRequirementTypeTotalstation.VerticalAngle);
                    texts.Add(string.Format("VA: {0} - {1}", uAngl.Format(req.VerticalAngleMin), uAngl.Format(req.VerticalAngleMax)));
                    hasRequirements = true;
                }
            }
            // With no supported requirement types the label is hidden, although its text is still
            // set to "Requirement: " followed by an empty join.
            label1.Visible = hasRequirements;
            // Joins the parts with " | ", for example "Requirement:  SD: 1.50 - 100.00 | VA: 80.00
            // - 100.00".
            label1.Text = "Requirement: " + String.Join(" | ", texts.ToArray());
        }

        /// <summary>
        /// Populates the steps.
        /// </summary>
        private void PopulateSteps()
        {
            // Clear first so repeated SetCalibration calls do not stack step controls. The removed
            // ones are disposed.
            var oldControls = panelCalibrationStepControls.Controls.Cast<Control>().ToArray();
            panelCalibrationStepControls.Controls.Clear();
            foreach (var oldControl in oldControls)
                oldControl.Dispose();
            // Each new control is docked to the top, and WinForms docks the last-added control
            // first, so adding the steps in reverse shows them top to bottom in their original
            // order.
            foreach (var step in _calibration.Steps.Reverse())
            {
                CalibrationStepControl control;

                switch (step.Type)
                {
                    case CalibrationStepType.Automatic:
                        control = new CalibrationStepControlAutomatic();
                        break;
                    case CalibrationStepType.Manual:
                        control = new CalibrationStepControlManual();
                        break;
                    case CalibrationStepType.Result:
                        control = new CalibrationStepControlResult();
                        break;
                    default:
                        // Any step type without a matching control aborts the whole rebuild with
                        // an exception.
                        throw new Exception("Unknown calibration step.");
                }

                control.Dock = DockStyle.Top;
                // Dock is set before Init so the step control is laid out at full panel width.
                control.Init(step);

                panelCalibrationStepControls.Controls.Add(control);
            }
        }

        /// <summary>
        /// Handles Click events for <see cref="buttonRunCalibration"/>.
        /// </summary>
        private void buttonRunCalibrationOnClick(object sender, EventArgs e)
        {
            SetStatusBegin("Calibrating " + _calibration.Type);

            // ToArray reads the check box now, before the asynchronous run starts, rather than
            // lazily later.
            ICalibrationParameter[] parameter = GetParameter().ToArray();
            // OnCalibrateCompleted is passed as the callback and receives the async result needed
            // to end the run.
            _calibration.BeginRunCalibration(parameter, OnCalibrateCompleted);
        }

        private void OnCalibrateCompleted(IAsyncResult asyncResult)
        {
            try
            {
                // EndRunCalibration raises any error from the run, which the catch turns into a
                // failure status.
                _calibration.EndRunCalibration(asyncResult);
                SetStatusSuccess(_calibration.Type + " calibration");
            }
            catch (Exception exception)
            {
                SetStatusFail(_calibration.Type + " calibration", exception);
            }
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        private IEnumerable<ICalibrationParameter> GetParameter()
        {
            // Yields nothing when the ignore-warning parameter is unsupported, so the run receives
            // an empty array.
            if (_calibration.IsSupported(CalibrationParameterType.IgnoreWarning))
            {
                var parameterIgnoreWarning = _calibration.CreateParameter<ICalibrationParameterIgnoreWarning>(CalibrationParameterType.IgnoreWarning);

                parameterIgnoreWarning.Ignore = cbIgnoreWarning.Checked;

                yield return parameterIgnoreWarning;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonRunCalibration = new System.Windows.Forms.Button();
            this.panelRunCalibration = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbIgnoreWarning = new System.Windows.Forms.CheckBox();
            this.panelCalibrationStepControls = new System.Windows.Forms.Panel();
            this.panelRunCalibration.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panelStatusBar
            // 
            this._panelStatusBar.Location = new System.Drawing.Point(0, 257);
            this._panelStatusBar.Size = new System.Drawing.Size(380, 23);
            // 
            // buttonRunCalibration
            // 
            this.buttonRunCalibration.Location = new System.Drawing.Point(3, 3);
            this.buttonRunCalibration.Name = "buttonRunCalibration";
            this.buttonRunCalibration.Size = new System.Drawing.Size(105, 23);
            this.buttonRunCalibration.TabIndex = 0;
            this.buttonRunCalibration.Text = "Run Calibration";
            this.buttonRunCalibration.Enabled = false;
            this.buttonRunCalibration.Click += new System.EventHandler(this.buttonRunCalibrationOnClick);
            // 
            // panelRunCalibration
            // 
            this.panelRunCalibration.Controls.Add(this.label1);
            this.panelRunCalibration.Controls.Add(this.cbIgnoreWarning);
            this.panelRunCalibration.Controls.Add(this.buttonRunCalibration);
            this.panelRunCalibration.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRunCalibration.Location = new System.Drawing.Point(0, 0);
            this.panelRunCalibration.Name = "panelRunCalibration";
            this.panelRunCalibration.Size = new System.Drawing.Size(380, 43);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(377, 17);
            this.label1.Text = "label1";
            // 
            // cbIgnoreWarning
            // 
            this.cbIgnoreWarning.Location = new System.Drawing.Point(157, 7);
            this.cbIgnoreWarning.Name = "cbIgnoreWarning";
            this.cbIgnoreWarning.Size = new System.Drawing.Size(146, 14);
            this.cbIgnoreWarning.TabIndex = 6;
            this.cbIgnoreWarning.Text = "Ignore Warning";
            // 
            // panelCalibrationStepControls
            // 
            this.panelCalibrationStepControls.AutoScroll = true;
            this.panelCalibrationStepControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCalibrationStepControls.Location = new System.Drawing.Point(0, 43);
            this.panelCalibrationStepControls.Name = "panelCalibrationStepControls";
            this.panelCalibrationStepControls.Size = new System.Drawing.Size(380, 214);
            // 
            // CalibrationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelCalibrationStepControls);
            this.Controls.Add(this.panelRunCalibration);
            this.Name = "CalibrationUserControl";
            this.Size = new System.Drawing.Size(380, 280);
            this.Controls.SetChildIndex(this._panelStatusBar, 0);
            this.Controls.SetChildIndex(this.panelRunCalibration, 0);
            this.Controls.SetChildIndex(this.panelCalibrationStepControls, 0);
            this.panelRunCalibration.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
