/*
 * Lets the user pick a target type from those the targets interface lists and apply it with the
 * Set button, while a read-only TargetControl below shows the current target. The constructor
 * fills the list, subscribes to TargetChanged, and then reads the current target to seed both the
 * display and the list's selection. Later display updates come only from the event, and Dispose
 * unsubscribes.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that shows the instrument's current target and sets a target of the type picked.
    /// </summary>
    internal class TargetsControl : StatusControl
    {
        private readonly ISsiTargets _targets;

        private System.ComponentModel.IContainer components;
        private Label _labelTargetType;
        private ComboBox _comboBoxTargetType;
        private Button _buttonSet;
        private Label _labelCurrent;
        private TargetControl _targetControlCurrent;

        public TargetsControl(ISsiTargets targets)
        {
            _targets = targets;
            InitializeComponent();

            // The items are the TargetType values themselves, so OnSet can cast SelectedItem
            // straight back to TargetType.
            foreach (var type in _targets.ListSupportedTargetTypes())
            {
                _comboBoxTargetType.Items.Add(type);
            }

            // Subscribed before reading, so a change in between still reaches the control.
            _targets.TargetChanged += OnTargetChanged;
            var target = _targets.GetTarget();
            _targetControlCurrent.SetTarget(target, true);
            // Selecting the current type means that pressing Set without changing the list
            // re-applies the target already in use.
            _comboBoxTargetType.SelectedItem = target.TargetType;
        }

        private void OnTargetChanged(object sender, TargetChangedEventArgs e)
        {
            _targetControlCurrent.SetTarget(e.Target, true);
        }

        private void OnSet(object sender, EventArgs e)
        {
            SetStatusBegin("Set target");
            try
            {
                // The current target is shown when TargetChanged arrives.
                _targets.SetTarget((TargetType)_comboBoxTargetType.SelectedItem);
                SetStatusSuccess("Set target");
            }
            catch (Exception ex)
            {
                SetStatusFail("Set target", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handler stops _targets from keeping this control reachable and from
                // calling SetTarget on it after disposal.
                _targets.TargetChanged -= OnTargetChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelTargetType = new System.Windows.Forms.Label();
            this._comboBoxTargetType = new System.Windows.Forms.ComboBox();
            this._buttonSet = new System.Windows.Forms.Button();
            this._labelCurrent = new System.Windows.Forms.Label();
            this._targetControlCurrent = new TargetControl();
            this.SuspendLayout();
            // 
            // _labelTargetType
            // 
            this._labelTargetType.Location = new System.Drawing.Point(4, 6);
            this._labelTargetType.Name = "_labelTargetType";
            this._labelTargetType.Size = new System.Drawing.Size(88, 17);
            this._labelTargetType.Text = "Target Type:";
            // 
            // _comboBoxTargetType
            // 
            this._comboBoxTargetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxTargetType.Location = new System.Drawing.Point(98, 3);
            this._comboBoxTargetType.Name = "_comboBoxTargetType";
            this._comboBoxTargetType.Size = new System.Drawing.Size(120, 23);
            this._comboBoxTargetType.TabIndex = 0;
            // 
            // _buttonSet
            // 
            this._buttonSet.Location = new System.Drawing.Point(224, 3);
            this._buttonSet.Name = "_buttonSet";
            this._buttonSet.Size = new System.Drawing.Size(60, 23);
            this._buttonSet.TabIndex = 1;
            this._buttonSet.Text = "Set";
            this._buttonSet.Click += new System.EventHandler(OnSet);
            // 
            // _labelCurrent
            // 
            this._labelCurrent.Location = new System.Drawing.Point(4, 38);
            this._labelCurrent.Name = "_labelCurrent";
            this._labelCurrent.Size = new System.Drawing.Size(200, 17);
            this._labelCurrent.Text = "Current Target:";
            // 
            // _targetControlCurrent
            // 
            this._targetControlCurrent.Location = new System.Drawing.Point(0, 58);
            this._targetControlCurrent.Name = "_targetControlCurrent";
            this._targetControlCurrent.Size = new System.Drawing.Size(260, 60);
            this._targetControlCurrent.TabIndex = 2;
            // 
            // TargetsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._labelTargetType);
            this.Controls.Add(this._comboBoxTargetType);
            this.Controls.Add(this._buttonSet);
            this.Controls.Add(this._labelCurrent);
            this.Controls.Add(this._targetControlCurrent);
            this.Name = "TargetsControl";
            this.Size = new System.Drawing.Size(292, 150);
            this.Controls.SetChildIndex(this._labelTargetType, 0);
            this.Controls.SetChildIndex(this._comboBoxTargetType, 0);
            this.Controls.SetChildIndex(this._buttonSet, 0);
            this.Controls.SetChildIndex(this._labelCurrent, 0);
            this.Controls.SetChildIndex(this._targetControlCurrent, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
