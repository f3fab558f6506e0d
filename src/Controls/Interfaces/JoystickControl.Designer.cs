namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    internal partial class JoystickControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonUpLeft = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonRight = new System.Windows.Forms.Button();
            this.buttonLeft = new System.Windows.Forms.Button();
            this.buttonUpRight = new System.Windows.Forms.Button();
            this.buttonDownLeft = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonDownRight = new System.Windows.Forms.Button();
            this.trackBarSpeed = new System.Windows.Forms.TrackBar();
            this.buttonStop = new System.Windows.Forms.Button();
            this.labelTurningState = new System.Windows.Forms.Label();
            this.textBoxTurningState = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _panelStatusBar
            // 
            this._panelStatusBar.Location = new System.Drawing.Point(0, 171);
            this._panelStatusBar.Size = new System.Drawing.Size(224, 23);
            // 
            // buttonUpLeft
            // 
            this.buttonUpLeft.Location = new System.Drawing.Point(3, 3);
            this.buttonUpLeft.Name = "buttonUpLeft";
            this.buttonUpLeft.Size = new System.Drawing.Size(35, 35);
            this.buttonUpLeft.TabIndex = 0;
            this.buttonUpLeft.Tag = "UpLeft";
            this.buttonUpLeft.Text = "\\";
            this.buttonUpLeft.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // buttonUp
            // 
            this.buttonUp.Location = new System.Drawing.Point(44, 3);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(35, 35);
            this.buttonUp.TabIndex = 1;
            this.buttonUp.Tag = "Up";
            this.buttonUp.Text = "^";
            this.buttonUp.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // buttonRight
            // 
            this.buttonRight.Location = new System.Drawing.Point(85, 44);
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.Size = new System.Drawing.Size(35, 35);
            this.buttonRight.TabIndex = 2;
            this.buttonRight.Tag = "Right";
            this.buttonRight.Text = ">";
            this.buttonRight.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // buttonLeft
            // 
            this.buttonLeft.Location = new System.Drawing.Point(3, 44);
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.Size = new System.Drawing.Size(35, 35);
            this.buttonLeft.TabIndex = 3;
            this.buttonLeft.Tag = "Left";
            this.buttonLeft.Text = "<";
            this.buttonLeft.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // buttonUpRight
            // 
            this.buttonUpRight.Location = new System.Drawing.Point(85, 3);
            this.buttonUpRight.Name = "buttonUpRight";
            this.buttonUpRight.Size = new System.Drawing.Size(35, 35);
            this.buttonUpRight.TabIndex = 4;
            this.buttonUpRight.Tag = "UpRight";
            this.buttonUpRight.Text = "/";
            this.buttonUpRight.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // buttonDownLeft
            // 
            this.buttonDownLeft.Location = new System.Drawing.Point(3, 85);
            this.buttonDownLeft.Name = "buttonDownLeft";
            this.buttonDownLeft.Size = new System.Drawing.Size(35, 35);
            this.buttonDownLeft.TabIndex = 5;
            this.buttonDownLeft.Tag = "DownLeft";
            this.buttonDownLeft.Text = "/";
            this.buttonDownLeft.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // buttonDown
            // 
            this.buttonDown.Location = new System.Drawing.Point(44, 85);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(35, 35);
            this.buttonDown.TabIndex = 6;
            this.buttonDown.Tag = "Down";
            this.buttonDown.Text = "v";
            this.buttonDown.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // buttonDownRight
            // 
            this.buttonDownRight.Location = new System.Drawing.Point(85, 85);
            this.buttonDownRight.Name = "buttonDownRight";
            this.buttonDownRight.Size = new System.Drawing.Size(35, 35);
            this.buttonDownRight.TabIndex = 7;
            this.buttonDownRight.Tag = "DownRight";
            this.buttonDownRight.Text = "\\";
            this.buttonDownRight.Click += new System.EventHandler(this.ButtonOnClick);
            // 
            // trackBarSpeed
            // 
            this.trackBarSpeed.LargeChange = 1;
            this.trackBarSpeed.Location = new System.Drawing.Point(3, 144);
            this.trackBarSpeed.Maximum = 100;
            this.trackBarSpeed.Name = "trackBarSpeed";
            this.trackBarSpeed.Size = new System.Drawing.Size(117, 21);
            this.trackBarSpeed.TabIndex = 0;
            this.trackBarSpeed.TickFrequency = 1000;
            this.trackBarSpeed.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarSpeed.Value = 50;
            this.trackBarSpeed.ValueChanged += new System.EventHandler(this.TrackBarSpeedChanged);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(126, 52);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(93, 27);
            this.buttonStop.TabIndex = 8;
            this.buttonStop.Text = "Stop";
            this.buttonStop.Click += new System.EventHandler(this.ButtonStopOnClick);
            // 
            // labelTurningState
            // 
            this.labelTurningState.Location = new System.Drawing.Point(126, 3);
            this.labelTurningState.Name = "labelTurningState";
            this.labelTurningState.Size = new System.Drawing.Size(93, 17);
            this.labelTurningState.Text = "Turning State:";
            // 
            // textBoxTurningState
            // 
            this.textBoxTurningState.Location = new System.Drawing.Point(126, 23);
            this.textBoxTurningState.Name = "textBoxTurningState";
            this.textBoxTurningState.Size = new System.Drawing.Size(93, 23);
            this.textBoxTurningState.TabIndex = 10;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(44, 44);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 35);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.JoystickOnMove);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.JoystickOnDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.JoystickOnUp);
            // 
            // labelSpeed
            // 
            this.labelSpeed.Location = new System.Drawing.Point(3, 123);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(117, 20);
            this.labelSpeed.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // JoystickControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.labelSpeed);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelTurningState);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.textBoxTurningState);
            this.Controls.Add(this.trackBarSpeed);
            this.Controls.Add(this.buttonDownRight);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonDownLeft);
            this.Controls.Add(this.buttonUpRight);
            this.Controls.Add(this.buttonLeft);
            this.Controls.Add(this.buttonRight);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonUpLeft);
            this.Name = "JoystickControl";
            this.Size = new System.Drawing.Size(224, 194);
            this.Controls.SetChildIndex(this._panelStatusBar, 0);
            this.Controls.SetChildIndex(this.buttonUpLeft, 0);
            this.Controls.SetChildIndex(this.buttonUp, 0);
            this.Controls.SetChildIndex(this.buttonRight, 0);
            this.Controls.SetChildIndex(this.buttonLeft, 0);
            this.Controls.SetChildIndex(this.buttonUpRight, 0);
            this.Controls.SetChildIndex(this.buttonDownLeft, 0);
            this.Controls.SetChildIndex(this.buttonDown, 0);
            this.Controls.SetChildIndex(this.buttonDownRight, 0);
            this.Controls.SetChildIndex(this.trackBarSpeed, 0);
            this.Controls.SetChildIndex(this.textBoxTurningState, 0);
            this.Controls.SetChildIndex(this.buttonStop, 0);
            this.Controls.SetChildIndex(this.labelTurningState, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.labelSpeed, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonUpLeft;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonRight;
        private System.Windows.Forms.Button buttonLeft;
        private System.Windows.Forms.Button buttonUpRight;
        private System.Windows.Forms.Button buttonDownLeft;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonDownRight;
        private System.Windows.Forms.TrackBar trackBarSpeed;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Label labelTurningState;
        private System.Windows.Forms.TextBox textBoxTurningState;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelSpeed;
    }
}
