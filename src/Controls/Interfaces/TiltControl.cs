/*
 * Fetches the tilt on demand: the Get button starts an asynchronous read, and the result fills two
 * read-only boxes formatted as angles. The operation is bracketed by StatusControl's status calls
 * under the name "Get tilt". Completion is handled in the callback built by
 * CreateStatusAsyncCallback, which ends the read and pushes both values through SafeInvoke.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Tilt;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Reads the instrument's current tilt along its X and Y axes.
    /// </summary>
    internal class TiltControl : StatusControl
    {
        private readonly ISsiTilt _tilt;

        private System.ComponentModel.IContainer components;
        private Label _labelX;
        private Label _labelY;
        private TextBox _textBoxX;
        private TextBox _textBoxY;
        private Button _buttonGet;

        public TiltControl(ISsiTilt tilt)
        {
            _tilt = tilt;
            InitializeComponent();
        }

        private void OnGetTilt(object sender, EventArgs e)
        {
            SetStatusBegin("Get tilt");
            try
            {
                // The lambda runs when the read completes, which may be off the UI thread. That is
                // why EndGetTilt is called there and the boxes are set only through SafeInvoke.
                _tilt.BeginGetTilt(CreateStatusAsyncCallback("Get tilt", ar =>
                {
                    ITilt tilt = _tilt.EndGetTilt(ar);
                    this.SafeInvoke(() =>
                    {
                        // X and Y come from the same ITilt result, so the two boxes always show
                        // one reading, never a mix of two.
                        _textBoxX.Text = Units.Angles.Format(tilt.X);
                        _textBoxY.Text = Units.Angles.Format(tilt.Y);
                    });
                }));
            }
            catch (Exception ex)
            {
                // Only errors raised while starting the read land here. An error from EndGetTilt
                // surfaces inside the callback instead.
                SetStatusFail("Get tilt", ex);
            }
        }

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
            this._labelX = new System.Windows.Forms.Label();
            this._labelY = new System.Windows.Forms.Label();
            this._textBoxX = new System.Windows.Forms.TextBox();
            this._textBoxY = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelX
            // 
            this._labelX.Location = new System.Drawing.Point(4, 6);
            this._labelX.Name = "_labelX";
            this._labelX.Size = new System.Drawing.Size(60, 17);
            this._labelX.Text = "Tilt X:";
            // 
            // _labelY
            // 
            this._labelY.Location = new System.Drawing.Point(4, 35);
            this._labelY.Name = "_labelY";
            this._labelY.Size = new System.Drawing.Size(60, 17);
            this._labelY.Text = "Tilt Y:";
            // 
            // _textBoxX
            // 
            this._textBoxX.Location = new System.Drawing.Point(70, 3);
            this._textBoxX.Name = "_textBoxX";
            this._textBoxX.ReadOnly = true;
            this._textBoxX.Size = new System.Drawing.Size(100, 23);
            this._textBoxX.TabIndex = 1;
            // 
            // _textBoxY
            // 
            this._textBoxY.Location = new System.Drawing.Point(70, 32);
            this._textBoxY.Name = "_textBoxY";
            this._textBoxY.ReadOnly = true;
            this._textBoxY.Size = new System.Drawing.Size(100, 23);
            this._textBoxY.TabIndex = 2;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(4, 61);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(100, 23);
            this._buttonGet.TabIndex = 3;
            this._buttonGet.Text = "Get";
            this._buttonGet.Click += new System.EventHandler(OnGetTilt);
            // 
            // TiltControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._labelX);
            this.Controls.Add(this._labelY);
            this.Controls.Add(this._textBoxX);
            this.Controls.Add(this._textBoxY);
            this.Controls.Add(this._buttonGet);
            this.Name = "TiltControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.Controls.SetChildIndex(this._labelX, 0);
            this.Controls.SetChildIndex(this._labelY, 0);
            this.Controls.SetChildIndex(this._textBoxX, 0);
            this.Controls.SetChildIndex(this._textBoxY, 0);
            this.Controls.SetChildIndex(this._buttonGet, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
