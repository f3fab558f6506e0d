/*
 * Base for two-button panels over one instrument value that a subclass supplies as read and write
 * delegates. Each protected constructor first calls the private one to build the controls and
 * captions. It then stores an operation name and action for each button and immediately runs a
 * read. Clicks and that first read all go through Run, which reports begin and then success or
 * failure synchronously.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel for one setting of the instrument: a switch, which On and Off switch, or a number,
    /// which Get shows and Set sets from the box. The box shows the setting when the page opens.
    /// </summary>
    internal class SettingControl : StatusControl
    {
        private readonly string _firstOperation;
        private readonly string _secondOperation;
        /// <summary>
        /// Set once by the chosen constructor; OnFirst and OnSecond run them through Run with the
        /// matching operation name.
        /// </summary>
        private readonly Action _first;
        private readonly Action _second;

        private System.ComponentModel.IContainer components;
        private Label _labelValue;
        private TextBox _textBoxValue;
        private Button _buttonFirst;
        private Button _buttonSecond;

        /// <summary>A switch: after On or Off the box shows the state the instrument reports.</summary>
        protected SettingControl(string name, string label, Func<bool> isOn, Action<bool> switchOn)
            : this(label, "On", "Off")
        {
            // Here the box only displays the switch state, so typing into it is blocked.
            _textBoxValue.ReadOnly = true;
            Action show = () => _textBoxValue.Text = isOn() ? "On" : "Off";
            _firstOperation = "Switch " + name + " on";
            // Each switch action reads the state back through isOn after writing, so the box shows
            // what the instrument reports; if switchOn throws, the read is skipped and Run reports
            // the failure.
            _first = () => { switchOn(true); show(); };
            _secondOperation = "Switch " + name + " off";
            _second = () => { switchOn(false); show(); };
            Run("Get " + name, show);
        }

        /// <summary>A number: Get shows the one in use, Set sets the typed one.</summary>
        protected SettingControl(string name, string label, Func<double> get, Action<double> set)
            : this(label, "Get", "Set")
        {
            Action show = () => _textBoxValue.Text = get().ToString(CultureInfo.InvariantCulture);
            _firstOperation = "Get " + name;
            _first = show;
            _secondOperation = "Set " + name;
            // Throws FormatException on text that isn't a number.
            _second = () => set(double.Parse(_textBoxValue.Text, CultureInfo.InvariantCulture));
            // The opening read and the Get button share one name, e.g. both report as "Get gain"
            // for a name of "gain".
            Run(_firstOperation, show);
        }

        private SettingControl(string label, string first, string second)
        {
            InitializeComponent();
            _labelValue.Text = label;
            _buttonFirst.Text = first;
            // The designer code leaves both buttons unnamed, so their names are built from the
            // captions, e.g. _buttonOn and _buttonOff for a switch.
            _buttonFirst.Name = "_button" + first;
            _buttonSecond.Text = second;
            _buttonSecond.Name = "_button" + second;
        }

        private void Run(string operation, Action action)
        {
            SetStatusBegin(operation);
            try
            {
                action();
                SetStatusSuccess(operation);
            }
            catch (Exception ex)
            {
                SetStatusFail(operation, ex);
            }
        }

        private void OnFirst(object sender, EventArgs e)
        {
            Run(_firstOperation, _first);
        }

        private void OnSecond(object sender, EventArgs e)
        {
            Run(_secondOperation, _second);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelValue = new System.Windows.Forms.Label();
            this._textBoxValue = new System.Windows.Forms.TextBox();
            this._buttonFirst = new System.Windows.Forms.Button();
            this._buttonSecond = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelValue
            // 
            this._labelValue.Location = new System.Drawing.Point(4, 6);
            this._labelValue.Name = "_labelValue";
            this._labelValue.Size = new System.Drawing.Size(113, 17);
            // 
            // _textBoxValue
            // 
            this._textBoxValue.Location = new System.Drawing.Point(123, 3);
            this._textBoxValue.Name = "_textBoxValue";
            this._textBoxValue.Size = new System.Drawing.Size(100, 23);
            this._textBoxValue.TabIndex = 0;
            // 
            // _buttonFirst
            // 
            this._buttonFirst.Location = new System.Drawing.Point(4, 32);
            this._buttonFirst.Size = new System.Drawing.Size(108, 23);
            this._buttonFirst.TabIndex = 1;
            this._buttonFirst.Click += new System.EventHandler(OnFirst);
            // 
            // _buttonSecond
            // 
            this._buttonSecond.Location = new System.Drawing.Point(123, 32);
            this._buttonSecond.Size = new System.Drawing.Size(100, 23);
            this._buttonSecond.TabIndex = 2;
            this._buttonSecond.Click += new System.EventHandler(OnSecond);
            // 
            // SettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._buttonSecond);
            this.Controls.Add(this._buttonFirst);
            this.Controls.Add(this._textBoxValue);
            this.Controls.Add(this._labelValue);
            this.Name = "SettingControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
