/*
 * A user control that runs total-station measurements through ISsiMeasurement and shows the
 * current target supplied by ISsiTargets. Picking a measurement type asks the measurement service
 * which parameters that type supports, then creates standard-deviation and mode parameter objects
 * and shows their panels only when they are supported. The measure button drives a three-state
 * machine: Idle starts an asynchronous measurement with the ticked parameters, Measuring requests
 * cancellation, and both completion callbacks return the control to Idle. Results, including
 * partial data carried by an invalid-measurement exception, go to the observation view, while
 * target changes reach the target tab through an event subscription that Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
  public class MeasurementControl : UserControl
  {
    /// <summary>
    /// Idle means no measurement is running. Measuring means BeginMeasure was issued and the button
    /// offers Stop. Stopping means a cancel was requested, and the button stays disabled until the
    /// cancel callback returns to Idle.
    /// </summary>
    private enum State
    {
      Idle,
      Measuring,
      Stopping,
    }


    private readonly ISsiMeasurement _measurement;
    private readonly ISsiTargets _targets;


    /// <summary>
    /// Written only by SetState, which also updates the button text and enabled flag to match.
    /// </summary>
    private State _state;


    /// <summary>
    /// Created for the selected measurement type, or null when that type does not support them.
    /// They are sent with a measurement only while their check box is ticked.
    /// </summary>
    private IMeasurementParameterDistancePrecision _distancePrecisionParameter;
    private IMeasurementParameterMode _modeParameter;


    private System.ComponentModel.IContainer components;
    private Button _buttonMeasure;
    private ComboBox _comboBoxMeasurementType;
    private TabControl _tabControl;
    private TabPage _tabPageMeasure;
    private TabPage _tabPageCurrentTarget;
    private Label _labelType;
    private TargetControl _targetControlCurrent;
    private ObservationContainerControl _observationContainerControl;
    private Panel _panelActions;
    private Panel _panelStdDev;
    private TextBox _textBoxStdDev;
    private CheckBox _checkBoxStdDev;
    private Panel _panelMode;
    private ComboBox comboBoxMode;
    private CheckBox checkBoxMode;
    private TextBox textBoxTarget;
    private Panel panel1;
    private Panel panel2;
    private Label labelTargetType;


    public MeasurementControl(ISsiMeasurement measurement, ISsiTargets targets)
    {
      _measurement = measurement;

      InitializeComponent();

      // The target tab is filled from the current target right away, and then again whenever
      // TargetChanged fires.
      _targets = targets;
      _targets.TargetChanged += OnTargetChanged;
      var target = _targets.GetTarget();
      _targetControlCurrent.SetTarget(target, true);
      textBoxTarget.Text = target.TargetType.ToString();

      foreach (var type in _measurement.ListSupportedMeasurementTypes())
      {
        _comboBoxMeasurementType.Items.Add(type);
      }
      // Setting index 0 raises SelectedIndexChanged, which builds the parameters for the first
      // type. With no supported types nothing is selected and both parameter fields stay null.
      if (_comboBoxMeasurementType.Items.Count > 0)
      {
        _comboBoxMeasurementType.SelectedIndex = 0;
      }
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Unsubscribing keeps the targets service from holding on to and calling into a disposed
        // control.
        _targets.TargetChanged -= OnTargetChanged;
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    ///////////////////////////////////////////////////////////////////////////
    // Events
    ///////////////////////////////////////////////////////////////////////////


    private void OnTargetChanged(object sender, TargetChangedEventArgs e)
    {
      _targetControlCurrent.SetTarget(e.Target, true);
      this.SafeInvoke(() => textBoxTarget.Text = e.Target.TargetType.ToString());
    }


    ///////////////////////////////////////////////////////////////////////////
    // UI events
    ///////////////////////////////////////////////////////////////////////////


    private void ButtonMeasureOnClick(object sender, EventArgs e)
    {
      switch (_state)
      {
        case State.Idle:
          {
            var measurementType = (MeasurementType)_comboBoxMeasurementType.SelectedItem;

            // Update state
            SetState(State.Measuring);

            // A parameter is included only if it exists and its box is ticked. For example, with
            // std. dev. ticked and mode unticked the list holds one entry, so the overload that
            // takes parameters is used.
            var measurementParameters = new List<IMeasurementParameter>();
            if (_distancePrecisionParameter != null && _checkBoxStdDev.CheckState == CheckState.Checked)
            {
              measurementParameters.Add(_distancePrecisionParameter);
            }
            if (_modeParameter != null && checkBoxMode.Checked)
            {
              measurementParameters.Add(_modeParameter);
            }

            var measurementSettings = (measurementParameters.Count > 0)
              ? new MeasurementSettings(measurementType, measurementParameters)
              : new MeasurementSettings(measurementType);

            // Make measurement asynchronously
            _measurement.BeginMeasure(measurementSettings, OnMeasureCompleted);
          }


          break;

        // A second click while measuring becomes a cancel request; the state moves to Stopping
        // before the call so the button is disabled at once.
        case State.Measuring:
          SetState(State.Stopping);
          _measurement.BeginCancelMeasure(OnCancelMeasureCompleted);
          break;

        // The button is disabled in this state, so a click here is treated as an invalid
        // operation.
        case State.Stopping:
          throw new InvalidOperationException();
      }
    }


    /// <summary>
    /// Whether the cancel succeeds or fails, the finally block returns the control to Idle so the
    /// button becomes usable again.
    /// </summary>
    private void OnCancelMeasureCompleted(IAsyncResult asyncResult)
    {
      try
      {
        try
        {
          _measurement.EndCancelMeasure(asyncResult);
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message, "Cancel measurement failed");
        }
      }
      finally
      {
        SetState(State.Idle);
      }
    }


    /// <summary>
    /// The view is cleared first, so a failed measurement leaves it empty instead of showing the
    /// previous result.
    /// </summary>
    private void OnMeasureCompleted(IAsyncResult asyncResult)
    {
      // Clear observation container
      _observationContainerControl.Clear();

      IObservationContainer observationContainer = null;
      try
      {
        try
        {
          observationContainer = _measurement.EndMeasure(asyncResult);
        }
        // Measurement was sucessful, but not valid
        catch (InvalidMeasurementException ex)
        {
          // An invalid measurement still carries observations, and they are kept for display.
          observationContainer = ex.Measurement;
          // Each flag contributes a phrase or an empty string, and the empty ones are filtered out
          // before joining. With only tilt and distance flagged, the text is "tilt is out of
          // range, target distance is wrong".
          var invalidReasonArray = new[]
          {
            ex.IsStdDevNotReached ? "desired standard deviation was not reached" : string.Empty,
            ex.IsTiltOutOfRange ? "tilt is out of range" : string.Empty,
            ex.IsWrongTargetDistance ? "target distance is wrong" : string.Empty,
          };
          var invalidReasons = string.Join(", ", invalidReasonArray.Where(s => s != string.Empty).ToArray());
          MessageBox.Show(invalidReasons, "Measurement invalid", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        // Measurement failed
        catch (Exception ex)
        {
          // For any other failure the container stays null, so the view stays cleared.
          MessageBox.Show(ex.Message, "Measurement failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
      }
      finally
      {
        // The control is back in Idle on every path before the view is updated.
        SetState(State.Idle);
      }

      // At least partial data available?
      if (observationContainer != null)
      {
        // Update observation container
        _observationContainerControl.SetMeasurement(observationContainer);
      }
    }


    ///////////////////////////////////////////////////////////////////////////
    // UI handling
    ///////////////////////////////////////////////////////////////////////////


    private void SetState(State state)
    {
      _state = state;

      bool enabled;
      string text;
      switch (state)
      {
        case State.Idle:
          enabled = true;
          text = "Measure";
          break;

        case State.Measuring:
          enabled = true;
          text = "Stop";
          break;

        case State.Stopping:
          enabled = false;
          text = "Stopping";
          break;

        // Not reached for the three defined states; an unknown value yields a disabled, blank
        // button.
        default:
          enabled = false;
          text = string.Empty;
          break;
      }

      _buttonMeasure.SafeInvoke(() => 
      {
        _buttonMeasure.Enabled = enabled;
        _buttonMeasure.Text = text;
      });
    }


    /// <summary>
    /// Runs on every type change and creates fresh parameter objects, so values edited for the
    /// previous type are replaced by the service's defaults.
    /// </summary>
    private void ComboBoxMeasurementTypeOnSelectedIndexChanged(object sender, EventArgs e)
    {
      var measurementType = (MeasurementType)_comboBoxMeasurementType.SelectedItem;
      var listMeasurementParameterType = _measurement.ListSupportedMeasurementParameterTypes(measurementType).ToList();

      // Std. dev. selection
      var supportsStdDev = listMeasurementParameterType.Contains(MeasurementParameterType.StandardDeviation);
      _panelStdDev.Visible = supportsStdDev;
      if (supportsStdDev == true)
      {
        _distancePrecisionParameter = (IMeasurementParameterDistancePrecision) _measurement.CreateMeasurementParameter(MeasurementParameterType.StandardDeviation);
        _textBoxStdDev.Text = Units.StandardDeviations.Format(_distancePrecisionParameter.StandardDeviation);
      }
      else
      {
        _distancePrecisionParameter = null;
      }

      // Mode selection
      var supportsMode = listMeasurementParameterType.Contains(MeasurementParameterType.Mode);
      _panelMode.Visible = supportsMode;
      if (supportsMode == true)
      {
        _modeParameter = (IMeasurementParameterMode)_measurement.CreateMeasurementParameter(MeasurementParameterType.Mode);
        // The default is read before the list is filled, because setting SelectedIndex to 0 raises
        // ComboBoxModeOnSelectedIndexChanged, which overwrites _modeParameter.Mode with the first
        // entry.
        var defaultMode = _modeParameter.Mode;
        comboBoxMode.Items.Clear();
        foreach (var measurementMode in _modeParameter.ListSupportedMeasurementModes())
        {
          comboBoxMode.Items.Add(measurementMode);
        }
        // The first entry is selected before the parameter's default mode, read above, is applied.
        comboBoxMode.SelectedIndex = 0;
        comboBoxMode.SelectedItem = defaultMode;
      }
      else
      {
        _modeParameter = null;
      }
    }


    /// <summary>
    /// The parameter changes only when the text parses and lies within the parameter's limits, both
    /// inclusive. Otherwise the text reverts to the parameter's current value; with limits 1 to 10,
    /// entering 12 restores the previous text.
    /// </summary>
    private void TextBoxStdDevOnLostFocus(object sender, EventArgs e)
    {
      if (_distancePrecisionParameter == null)
      {
        return;
      }

      // The separate flag is needed because a failed parse leaves value as NaN, and comparisons
      // with NaN are false, so the range test alone would not reject it.
      bool failure = false;
      var value = double.NaN;
      try
      {
        value = Units.StandardDeviations.Parse(_textBoxStdDev.Text);
      }
      catch (FormatException)
      {
        failure = true;
      }

      if ((failure == true) || (value > _distancePrecisionParameter.StandardDeviationMaxLimit) || (value < _distancePrecisionParameter.StandardDeviationMinLimit))
      {
        _textBoxStdDev.Text = Units.StandardDeviations.Format(_distancePrecisionParameter.StandardDeviation);
        return;
      }

      _distancePrecisionParameter.StandardDeviation = value;
    }


    private void CheckBoxStdDevOnCheckStateChanged(object sender, EventArgs e)
    {
      // The parameter object is kept either way; ButtonMeasureOnClick reads the check state to
      // decide whether to send it.
      _textBoxStdDev.Enabled = _checkBoxStdDev.CheckState == CheckState.Checked;
    }


    private void CheckBoxModeOnCheckStateChanged(object sender, EventArgs e)
    {
      comboBoxMode.Enabled = checkBoxMode.Checked;
    }


    private void ComboBoxModeOnSelectedIndexChanged(object sender, EventArgs e)
    {
      // The chosen mode is written into the shared parameter object, so the next measurement that
      // includes the mode parameter uses it.
      MeasurementMode measurementMode = (MeasurementMode)comboBoxMode.SelectedItem;
      _modeParameter.Mode = measurementMode;
    }


    ///////////////////////////////////////////////////////////////////////////
    // Component layout
    ///////////////////////////////////////////////////////////////////////////


    private void InitializeComponent()
    {
      _buttonMeasure = new Button();
      _comboBoxMeasurementType = new ComboBox();
      _tabControl = new TabControl();
      _tabPageMeasure = new TabPage();
      _observationContainerControl = new ObservationContainerControl();
      _panelMode = new Panel();
      comboBoxMode = new ComboBox();
      checkBoxMode = new CheckBox();
      _panelStdDev = new Panel();
      _checkBoxStdDev = new CheckBox();
      _textBoxStdDev = new TextBox();
      _panelActions = new Panel();
      _labelType = new Label();
      _tabPageCurrentTarget = new TabPage();
      panel2 = new Panel();
      _targetControlCurrent = new TargetControl();
      panel1 = new Panel();
      labelTargetType = new Label();
      textBoxTarget = new TextBox();
      _tabControl.SuspendLayout();
      _tabPageMeasure.SuspendLayout();
      _panelMode.SuspendLayout();
      _panelStdDev.SuspendLayout();
      _panelActions.SuspendLayout();
      _tabPageCurrentTarget.SuspendLayout();
      panel2.SuspendLayout();
      panel1.SuspendLayout();
      SuspendLayout();
      // 
      // _buttonMeasure
      // 
      _buttonMeasure.Location = new Point(201, 2);
      _buttonMeasure.Name = "_buttonMeasure";
      _buttonMeasure.Size = new Size(72, 23);
      _buttonMeasure.TabIndex = 0;
      _buttonMeasure.Text = "Measure";
      _buttonMeasure.Click += ButtonMeasureOnClick;
      // 
      // _comboBoxMeasurementType
      // 
      _comboBoxMeasurementType.DisplayMember = "Name";
      _comboBoxMeasurementType.Location = new Point(48, -1);
      _comboBoxMeasurementType.Name = "_comboBoxMeasurementType";
      _comboBoxMeasurementType.Size = new Size(147, 23);
      _comboBoxMeasurementType.TabIndex = 1;
      _comboBoxMeasurementType.SelectedIndexChanged += ComboBoxMeasurementTypeOnSelectedIndexChanged;
      // 
      // _tabControl
      // 
      _tabControl.Controls.Add(_tabPageMeasure);
      _tabControl.Controls.Add(_tabPageCurrentTarget);
      _tabControl.Dock = DockStyle.Fill;
      _tabControl.Location = new Point(0, 0);
      _tabControl.Name = "_tabControl";
      _tabControl.SelectedIndex = 0;
      _tabControl.Size = new Size(291, 294);
      _tabControl.TabIndex = 3;
      // 
      // _tabPageMeasure
      // 
      _tabPageMeasure.AutoScroll = true;
      _tabPageMeasure.Controls.Add(_observationContainerControl);
      _tabPageMeasure.Controls.Add(_panelMode);
      _tabPageMeasure.Controls.Add(_panelStdDev);
      _tabPageMeasure.Controls.Add(_panelActions);
      _tabPageMeasure.Location = new Point(4, 25);
      _tabPageMeasure.Name = "_tabPageMeasure";
      _tabPageMeasure.Size = new Size(283, 265);
      _tabPageMeasure.Text = "Measure";
      // 
      // _observationContainerControl
      // 
      _observationContainerControl.AutoScroll = true;
      _observationContainerControl.Dock = DockStyle.Fill;
      _observationContainerControl.Location = new Point(0, 84);
      _observationContainerControl.Name = "_observationContainerControl";
      _observationContainerControl.Size = new Size(283, 181);
      _observationContainerControl.TabIndex = 2;
      // 
      // _panelMode
      // 
      _panelMode.Controls.Add(comboBoxMode);
      _panelMode.Controls.Add(checkBoxMode);
      _panelMode.Dock = DockStyle.Top;
      _panelMode.Location = new Point(0, 55);
      _panelMode.Name = "_panelMode";
      _panelMode.Size = new Size(283, 29);
      // 
      // comboBoxMode
      // 
      comboBoxMode.Location = new Point(99, 3);
      comboBoxMode.Name = "comboBoxMode";
      comboBoxMode.Size = new Size(100, 23);
      comboBoxMode.TabIndex = 1;
      comboBoxMode.SelectedIndexChanged += ComboBoxModeOnSelectedIndexChanged;
      // 
      // checkBoxMode
      // 
      checkBoxMode.Location = new Point(3, 6);
      checkBoxMode.Name = "checkBoxMode";
      checkBoxMode.Size = new Size(90, 20);
      checkBoxMode.TabIndex = 0;
      checkBoxMode.Text = "Mode:";
      checkBoxMode.CheckStateChanged += CheckBoxModeOnCheckStateChanged;
      // 
      // _panelStdDev
      // 
      _panelStdDev.Controls.Add(_checkBoxStdDev);
      _panelStdDev.Controls.Add(_textBoxStdDev);
      _panelStdDev.Dock = DockStyle.Top;
      _panelStdDev.Location = new Point(0, 26);
      _panelStdDev.Name = "_panelStdDev";
      _panelStdDev.Size = new Size(283, 29);
      // 
      // _checkBoxStdDev
      // 
      _checkBoxStdDev.Location = new Point(3, 6);
      _checkBoxStdDev.Name = "_checkBoxStdDev";
      _checkBoxStdDev.Size = new Size(90, 20);
      _checkBoxStdDev.TabIndex = 3;
      _checkBoxStdDev.Text = "Std. Dev.:";
      _checkBoxStdDev.CheckStateChanged += CheckBoxStdDevOnCheckStateChanged;
      // 
      // _textBoxStdDev
      // 
      _textBoxStdDev.Enabled = false;
      _textBoxStdDev.Location = new Point(99, 3);
      _textBoxStdDev.Name = "_textBoxStdDev";
      _textBoxStdDev.Size = new Size(100, 23);
      _textBoxStdDev.TabIndex = 1;
      _textBoxStdDev.LostFocus += TextBoxStdDevOnLostFocus;
      // 
      // _panelActions
      // 
      _panelActions.Controls.Add(_buttonMeasure);
      _panelActions.Controls.Add(_comboBoxMeasurementType);
      _panelActions.Controls.Add(_labelType);
      _panelActions.Dock = DockStyle.Top;
      _panelActions.Location = new Point(0, 0);
      _panelActions.Name = "_panelActions";
      _panelActions.Size = new Size(283, 26);
      // 
      // _labelType
      // 
      _labelType.Location = new Point(3, 2);
      _labelType.Name = "_labelType";
      _labelType.Size = new Size(39, 20);
      _labelType.Text = "Type:";
      // 
      // _tabPageCurrentTarget
      // 
      _tabPageCurrentTarget.AutoScroll = true;
      _tabPageCurrentTarget.Controls.Add(panel2);
      _tabPageCurrentTarget.Controls.Add(panel1);
      _tabPageCurrentTarget.Location = new Point(4, 25);
      _tabPageCurrentTarget.Name = "_tabPageCurrentTarget";
      _tabPageCurrentTarget.Size = new Size(283, 265);
      _tabPageCurrentTarget.Text = "Current Target";
      // 
      // panel2
      // 
      panel2.Controls.Add(_targetControlCurrent);
      panel2.Dock = DockStyle.Fill;
      panel2.Location = new Point(0, 29);
      panel2.Name = "panel2";
      panel2.Size = new Size(283, 236);
      // 
      // _targetControlCurrent
      // 
      _targetControlCurrent.AutoScroll = true;
      _targetControlCurrent.Dock = DockStyle.Fill;
      _targetControlCurrent.Location = new Point(0, 0);
      _targetControlCurrent.Name = "_targetControlCurrent";
      _targetControlCurrent.Size = new Size(283, 236);
      _targetControlCurrent.TabIndex = 0;
      // 
      // panel1
      // 
      panel1.Controls.Add(labelTargetType);
      panel1.Controls.Add(textBoxTarget);
      panel1.Dock = DockStyle.Top;
      panel1.Location = new Point(0, 0);
      panel1.Name = "panel1";
      panel1.Size = new Size(283, 29);
      // 
      // labelTargetType
      // 
      labelTargetType.BackColor = SystemColors.Control;
      labelTargetType.Location = new Point(-1, 6);
      labelTargetType.Name = "labelTargetType";
      labelTargetType.Size = new Size(100, 20);
      labelTargetType.Text = "Target Type:";
      // 
      // textBoxTarget
      // 
      textBoxTarget.Enabled = false;
      textBoxTarget.Location = new Point(105, 3);
      textBoxTarget.Name = "textBoxTarget";
      textBoxTarget.ReadOnly = true;
      textBoxTarget.Size = new Size(171, 23);
      textBoxTarget.TabIndex = 1;
      // 
      // MeasurementControl
      // 
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add(_tabControl);
      Name = "MeasurementControl";
      Size = new Size(291, 294);
      _tabControl.ResumeLayout(false);
      _tabPageMeasure.ResumeLayout(false);
      _panelMode.ResumeLayout(false);
      _panelStdDev.ResumeLayout(false);
      _panelActions.ResumeLayout(false);
      _tabPageCurrentTarget.ResumeLayout(false);
      panel2.ResumeLayout(false);
      panel1.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
