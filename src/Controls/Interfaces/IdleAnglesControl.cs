/*
 * Reads the instrument's horizontal and vertical angles on demand and shows them formatted as
 * angles. OnGet runs once from the constructor and again on each Get click. It reports begin,
 * success or failure through StatusControl's status methods.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that shows the instrument's current horizontal and vertical angle.
    /// </summary>
    internal class IdleAnglesControl : StatusControl
    {
        private readonly ISsiIdleAngles _idleAngles;

        private Label _labelHorizontalAngle;
        private TextBox _textBoxHorizontalAngle;
        private Label _labelVerticalAngle;
        private TextBox _textBoxVerticalAngle;
        private Button _buttonGet;

        public IdleAnglesControl(ISsiIdleAngles idleAngles)
        {
            _idleAngles = idleAngles;
            InitializeComponent();
            // OnGet ignores its arguments, so null and Empty are enough here. It must follow
            // InitializeComponent, which creates the boxes it writes.
            OnGet(null, EventArgs.Empty);
        }

        private void OnGet(object sender, EventArgs e)
        {
            SetStatusBegin("Get angles");
            // If reading the vertical angle throws, the horizontal box already holds the new value
            // while the status reports a failure.
            try
            {
                _textBoxHorizontalAngle.Text = Units.Angles.Format(_idleAngles.HorizontalAngle);
                _textBoxVerticalAngle.Text = Units.Angles.Format(_idleAngles.VerticalAngle);
                SetStatusSuccess("Get angles");
            }
            catch (Exception ex)
            {
                SetStatusFail("Get angles", ex);
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelHorizontalAngle = new System.Windows.Forms.Label();
            this._textBoxHorizontalAngle = new System.Windows.Forms.TextBox();
            this._labelVerticalAngle = new System.Windows.Forms.Label();
            this._textBoxVerticalAngle = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelHorizontalAngle
            // 
            this._labelHorizontalAngle.Location = new System.Drawing.Point(4, 6);
            this._labelHorizontalAngle.Name = "_labelHorizontalAngle";
            this._labelHorizontalAngle.Size = new System.Drawing.Size(113, 17);
            this._labelHorizontalAngle.Text = "Horizontal Angle:";
            // 
            // _textBoxHorizontalAngle
            // 
            this._textBoxHorizontalAngle.Location = new System.Drawing.Point(123, 3);
            this._textBoxHorizontalAngle.Name = "_textBoxHorizontalAngle";
            this._textBoxHorizontalAngle.ReadOnly = true;
            this._textBoxHorizontalAngle.Size = new System.Drawing.Size(100, 23);
            this._textBoxHorizontalAngle.TabIndex = 0;
            // 
            // _labelVerticalAngle
            // 
            this._labelVerticalAngle.Location = new System.Drawing.Point(4, 35);
            this._labelVerticalAngle.Name = "_labelVerticalAngle";
            this._labelVerticalAngle.Size = new System.Drawing.Size(113, 17);
            this._labelVerticalAngle.Text = "Vertical Angle:";
            // 
            // _textBoxVerticalAngle
            // 
            this._textBoxVerticalAngle.Location = new System.Drawing.Point(123, 32);
            this._textBoxVerticalAngle.Name = "_textBoxVerticalAngle";
            this._textBoxVerticalAngle.ReadOnly = true;
            this._textBoxVerticalAngle.Size = new System.Drawing.Size(100, 23);
            this._textBoxVerticalAngle.TabIndex = 1;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(123, 61);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(100, 23);
            this._buttonGet.TabIndex = 2;
            this._buttonGet.Text = "Get";
            this._buttonGet.Click += new System.EventHandler(OnGet);
            // 
            // IdleAnglesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._buttonGet);
            this.Controls.Add(this._textBoxVerticalAngle);
            this.Controls.Add(this._labelVerticalAngle);
            this.Controls.Add(this._textBoxHorizontalAngle);
            this.Controls.Add(this._labelHorizontalAngle);
            this.Name = "IdleAnglesControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
