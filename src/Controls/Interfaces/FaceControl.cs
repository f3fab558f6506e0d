/*
 * Reads and changes the instrument's face, showing the current face in a text box. Reading happens
 * synchronously on the Get click. Changing starts an asynchronous operation whose completion
 * callback ends it, rereads the face through the same Get handler and reports status. The text box
 * is written through SafeInvoke so the update also works when it comes from that callback.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    internal class FaceControl : StatusControl
    {
        private readonly ISsiFace _face;

        private System.ComponentModel.IContainer components;
        private Button _buttonChangeFace;
        private Label _labelFace;
        private TextBox _textBoxFace;
        private Button _buttonGetFace;

        public FaceControl(ISsiFace changeFace)
        {
            _face = changeFace;
            InitializeComponent();
        }

        private void OnGetFace(object sender, EventArgs e)
        {
            SetStatusBegin("Get instruments face");

            try
            {
                InstrumentFace face = _face.GetFace();
                // The face value is captured in the lambda; SafeInvoke is used because this
                // handler also runs from OnChangeFaceCompleted.
                _textBoxFace.SafeInvoke(() => _textBoxFace.Text = face.ToString());
                SetStatusSuccess("Get instruments face");
            }
            catch (System.Exception ex)
            {
                SetStatusFail("Get instruments face", ex);
            }
        }

        private void OnChangeFace(object sender, EventArgs e)
        {
            SetStatusBegin("Changing instruments face");
            // Returns without waiting; success or failure is reported only when
            // OnChangeFaceCompleted runs.
            _face.BeginChangeFace(OnChangeFaceCompleted);
        }

        private void OnChangeFaceCompleted(IAsyncResult asyncResult)
        {
            try
            {
                // If this throws, the reread and the success status are skipped and the failure
                // status is set instead.
                _face.EndChangeFace(asyncResult);
                OnGetFace(null, EventArgs.Empty);
                // OnGetFace catches its own exceptions, so this line still runs and overwrites its
                // last status even when the reread failed.
                SetStatusSuccess("Change instruments face");
            }
            catch (System.Exception ex)
            {
                SetStatusFail("Change instruments face", ex);
            }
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
            this._buttonChangeFace = new System.Windows.Forms.Button();
            this._labelFace = new System.Windows.Forms.Label();
            this._textBoxFace = new System.Windows.Forms.TextBox();
            this._buttonGetFace = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _buttonChangeFace
            // 
            this._buttonChangeFace.Location = new System.Drawing.Point(123, 32);
            this._buttonChangeFace.Name = "_buttonChangeFace";
            this._buttonChangeFace.Size = new System.Drawing.Size(100, 23);
            this._buttonChangeFace.TabIndex = 1;
            this._buttonChangeFace.Text = "Change";
            this._buttonChangeFace.Click += new System.EventHandler(OnChangeFace);
            // 
            // _labelFace
            // 
            this._labelFace.Location = new System.Drawing.Point(4, 6);
            this._labelFace.Name = "_labelFace";
            this._labelFace.Size = new System.Drawing.Size(113, 17);
            this._labelFace.Text = "Instrument Face:";
            // 
            // _textBoxFace
            // 
            this._textBoxFace.Location = new System.Drawing.Point(123, 3);
            this._textBoxFace.Name = "_textBoxFace";
            this._textBoxFace.Size = new System.Drawing.Size(100, 23);
            this._textBoxFace.TabIndex = 3;
            // 
            // _buttonGetFace
            // 
            this._buttonGetFace.Location = new System.Drawing.Point(4, 32);
            this._buttonGetFace.Name = "_buttonGetFace";
            this._buttonGetFace.Size = new System.Drawing.Size(108, 23);
            this._buttonGetFace.TabIndex = 4;
            this._buttonGetFace.Text = "Get";
            this._buttonGetFace.Click += new System.EventHandler(OnGetFace);
            // 
            // FaceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._buttonGetFace);
            this.Controls.Add(this._textBoxFace);
            this.Controls.Add(this._labelFace);
            this.Controls.Add(this._buttonChangeFace);
            this.Name = "FaceControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.Controls.SetChildIndex(this._buttonChangeFace, 0);
            this.Controls.SetChildIndex(this._labelFace, 0);
            this.Controls.SetChildIndex(this._textBoxFace, 0);
            this.Controls.SetChildIndex(this._buttonGetFace, 0);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
