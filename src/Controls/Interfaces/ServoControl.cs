/*
 * Parses two angles typed in Units.Angles text and starts an asynchronous servo turn to them,
 * reporting through the StatusControl status calls.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Servo;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that turns the instrument to a typed horizontal and vertical angle.
    /// </summary>
    internal class ServoControl : StatusControl
    {
        private readonly ISsiServo _servo;

        private Label _labelHorizontalAngle;
        private TextBox _textBoxHorizontalAngle;
        private Label _labelVerticalAngle;
        private TextBox _textBoxVerticalAngle;
        private Button _buttonTurn;

        public ServoControl(ISsiServo servo)
        {
            _servo = servo;
            InitializeComponent();
        }

        private void OnTurn(object sender, EventArgs e)
        {
            SetStatusBegin("Turn");
            try
            {
                // Both angles are parsed before BeginTurn, so a bad value in either box sends the
                // operation to the catch and no turn starts; EndTurn is the only completion
                // action, so the panel stays unchanged afterwards.
                var horizontalAngle = Units.Angles.Parse(_textBoxHorizontalAngle.Text);
                var verticalAngle = Units.Angles.Parse(_textBoxVerticalAngle.Text);
                _servo.BeginTurn(horizontalAngle, verticalAngle, CreateStatusAsyncCallback("Turn", _servo.EndTurn));
            }
            catch (Exception ex)
            {
                SetStatusFail("Turn", ex);
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelHorizontalAngle = new System.Windows.Forms.Label();
            this._textBoxHorizontalAngle = new System.Windows.Forms.TextBox();
            this._labelVerticalAngle = new System.Windows.Forms.Label();
            this._textBoxVerticalAngle = new System.Windows.Forms.TextBox();
            this._buttonTurn = new System.Windows.Forms.Button();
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
            this._textBoxVerticalAngle.Size = new System.Drawing.Size(100, 23);
            this._textBoxVerticalAngle.TabIndex = 1;
            // 
            // _buttonTurn
            // 
            this._buttonTurn.Location = new System.Drawing.Point(123, 61);
            this._buttonTurn.Name = "_buttonTurn";
            this._buttonTurn.Size = new System.Drawing.Size(100, 23);
            this._buttonTurn.TabIndex = 2;
            this._buttonTurn.Text = "Turn";
            this._buttonTurn.Click += new System.EventHandler(OnTurn);
            // 
            // ServoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._buttonTurn);
            this.Controls.Add(this._textBoxVerticalAngle);
            this.Controls.Add(this._labelVerticalAngle);
            this.Controls.Add(this._textBoxHorizontalAngle);
            this.Controls.Add(this._labelHorizontalAngle);
            this.Name = "ServoControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
