/*
 * Shows the servo focus distance as Units.Distances text and starts an asynchronous focus to a
 * typed distance. The box is filled once in the constructor and again after each focus completes.
 * Each refill reads FocusDistance back from the instrument rather than echoing the typed value.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Servo;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that shows the focus distance and focuses to a typed one.
    /// </summary>
    internal class ServoFocusControl : StatusControl
    {
        private readonly ISsiServoFocus _focus;

        private Label _labelFocusDistance;
        private TextBox _textBoxFocusDistance;
        private Button _buttonFocus;

        public ServoFocusControl(ISsiServoFocus focus)
        {
            _focus = focus;
            InitializeComponent();
            // Reads FocusDistance synchronously during construction, with no try block around it
            // here.
            ShowFocusDistance();
        }

        private void ShowFocusDistance()
        {
            var distance = Units.Distances.Format(_focus.FocusDistance);
            // Also runs from the focus completion callback, on a worker thread.
            _textBoxFocusDistance.SafeInvoke(() => _textBoxFocusDistance.Text = distance);
        }

        private void OnFocus(object sender, EventArgs e)
        {
            SetStatusBegin("Focus");
            try
            {
                var distance = Units.Distances.Parse(_textBoxFocusDistance.Text);
                _focus.BeginFocus(distance, CreateStatusAsyncCallback("Focus", ar =>
                    {
                        // EndFocus runs first, so if it throws, the read-back is skipped and the
                        // typed text stays in the box.
                        _focus.EndFocus(ar);
                        ShowFocusDistance();
                    }));
            }
            catch (Exception ex)
            {
                SetStatusFail("Focus", ex);
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelFocusDistance = new System.Windows.Forms.Label();
            this._textBoxFocusDistance = new System.Windows.Forms.TextBox();
            this._buttonFocus = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelFocusDistance
            // 
            this._labelFocusDistance.Location = new System.Drawing.Point(4, 6);
            this._labelFocusDistance.Name = "_labelFocusDistance";
            this._labelFocusDistance.Size = new System.Drawing.Size(113, 17);
            this._labelFocusDistance.Text = "Focus Distance:";
            // 
            // _textBoxFocusDistance
            // 
            this._textBoxFocusDistance.Location = new System.Drawing.Point(123, 3);
            this._textBoxFocusDistance.Name = "_textBoxFocusDistance";
            this._textBoxFocusDistance.Size = new System.Drawing.Size(100, 23);
            this._textBoxFocusDistance.TabIndex = 0;
            // 
            // _buttonFocus
            // 
            this._buttonFocus.Location = new System.Drawing.Point(123, 32);
            this._buttonFocus.Name = "_buttonFocus";
            this._buttonFocus.Size = new System.Drawing.Size(100, 23);
            this._buttonFocus.TabIndex = 1;
            this._buttonFocus.Text = "Focus";
            this._buttonFocus.Click += new System.EventHandler(OnFocus);
            // 
            // ServoFocusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._buttonFocus);
            this.Controls.Add(this._textBoxFocusDistance);
            this.Controls.Add(this._labelFocusDistance);
            this.Name = "ServoFocusControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
