/*
 * Shows the tracking state and lets the user start or stop tracking. The box is seeded from
 * TrackingState at construction and afterwards changed only by TrackingStateChanged. Both buttons
 * run their call synchronously through one helper that reports begin, success or failure under the
 * operation's name. Dispose detaches the handler.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that starts and stops tracking and shows the tracking state as it changes.
    /// </summary>
    internal class TrackingControl : StatusControl
    {
        private readonly ISsiTracking _tracking;

        private Label _labelTrackingState;
        private TextBox _textBoxTrackingState;
        private Button _buttonStart;
        private Button _buttonStop;

        public TrackingControl(ISsiTracking tracking)
        {
            _tracking = tracking;
            InitializeComponent();
            // The handler is attached before TrackingState is read. A change raised between the
            // two steps is still delivered, rather than being missed while the box shows an older
            // value.
            _tracking.TrackingStateChanged += OnTrackingStateChanged;
            _textBoxTrackingState.Text = _tracking.TrackingState.ToString();
        }

        private void OnTrackingStateChanged(object sender, TrackingStateChangedEventArgs e)
        {
            // Raised on the instrument's thread.
            this.SafeInvoke(() => _textBoxTrackingState.Text = e.TrackingState.ToString());
        }

        private void OnStart(object sender, EventArgs e)
        {
            // The method group is passed without being called, and Run invokes it on the click's
            // thread. The button press therefore waits until StartTracking returns or throws.
            Run("Start tracking", _tracking.StartTracking);
        }

        private void OnStop(object sender, EventArgs e)
        {
            Run("Stop tracking", _tracking.StopTracking);
        }

        /// <summary>
        /// This is the shared status pattern for both buttons. The operation name is reported
        /// before the call, and success is reported only if action returns. Any exception is caught
        /// and reported as a failure instead of escaping the click handler.
        /// </summary>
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

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches so tracking no longer calls into this disposed control.
                _tracking.TrackingStateChanged -= OnTrackingStateChanged;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelTrackingState = new System.Windows.Forms.Label();
            this._textBoxTrackingState = new System.Windows.Forms.TextBox();
            this._buttonStart = new System.Windows.Forms.Button();
            this._buttonStop = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelTrackingState
            // 
            this._labelTrackingState.Location = new System.Drawing.Point(4, 6);
            this._labelTrackingState.Name = "_labelTrackingState";
            this._labelTrackingState.Size = new System.Drawing.Size(113, 17);
            this._labelTrackingState.Text = "Tracking State:";
            // 
            // _textBoxTrackingState
            // 
            this._textBoxTrackingState.Location = new System.Drawing.Point(123, 3);
            this._textBoxTrackingState.Name = "_textBoxTrackingState";
            this._textBoxTrackingState.ReadOnly = true;
            this._textBoxTrackingState.Size = new System.Drawing.Size(100, 23);
            this._textBoxTrackingState.TabIndex = 0;
            // 
            // _buttonStart
            // 
            this._buttonStart.Location = new System.Drawing.Point(4, 32);
            this._buttonStart.Name = "_buttonStart";
            this._buttonStart.Size = new System.Drawing.Size(108, 23);
            this._buttonStart.TabIndex = 1;
            this._buttonStart.Text = "Start";
            this._buttonStart.Click += new System.EventHandler(OnStart);
            // 
            // _buttonStop
            // 
            this._buttonStop.Location = new System.Drawing.Point(123, 32);
            this._buttonStop.Name = "_buttonStop";
            this._buttonStop.Size = new System.Drawing.Size(100, 23);
            this._buttonStop.TabIndex = 2;
            this._buttonStop.Text = "Stop";
            this._buttonStop.Click += new System.EventHandler(OnStop);
            // 
            // TrackingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._buttonStop);
            this.Controls.Add(this._buttonStart);
            this.Controls.Add(this._textBoxTrackingState);
            this.Controls.Add(this._labelTrackingState);
            this.Name = "TrackingControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
