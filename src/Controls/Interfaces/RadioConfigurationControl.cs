/*
 * Reads and writes a radio channel and network ID, both whole numbers, through an
 * ISsiRadioConfiguration. Get starts an asynchronous read, and its completion fills the two text
 * boxes. Set parses both boxes into a RadioSettings and starts an asynchronous write. Each
 * operation uses one name for SetStatusBegin, the completion callback and the failure path.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.RadioConfiguration;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Reads the radio's channel and network ID, and sets the ones typed in.
    /// </summary>
    internal class RadioConfigurationControl : StatusControl
    {
        /// <summary>
        /// Comes from the constructor and is used by every Get and Set; the control keeps no copy
        /// of the settings.
        /// </summary>
        private readonly ISsiRadioConfiguration _radio;

        private System.ComponentModel.IContainer components;
        private Label _labelChannel;
        private Label _labelNetworkId;
        private TextBox _textBoxChannel;
        private TextBox _textBoxNetworkId;
        private Button _buttonGet;
        private Button _buttonSet;

        public RadioConfigurationControl(ISsiRadioConfiguration radio)
        {
            _radio = radio;
            InitializeComponent();
        }

        private void OnGet(object sender, EventArgs e)
        {
            SetStatusBegin("Get radio settings");
            try
            {
                // The catch below only sees exceptions thrown while starting the read; the lambda
                // handles the completion and is wrapped by CreateStatusAsyncCallback under the
                // same name.
                _radio.BeginGetRadioSettings(CreateStatusAsyncCallback("Get radio settings", ar =>
                {
                    RadioSettings settings = _radio.EndGetRadioSettings(ar);
                    this.SafeInvoke(() =>
                    {
                        _textBoxChannel.Text = settings.Channel.ToString();
                        _textBoxNetworkId.Text = settings.NetworkId.ToString();
                    });
                }));
            }
            catch (Exception ex)
            {
                SetStatusFail("Get radio settings", ex);
            }
        }

        private void OnSet(object sender, EventArgs e)
        {
            SetStatusBegin("Set radio settings");
            try
            {
                // Text that isn't a whole number throws here and is shown in the status bar.
                var settings = new RadioSettings(int.Parse(_textBoxChannel.Text), int.Parse(_textBoxNetworkId.Text));
                // EndSetRadioSettings is the whole completion action, so nothing is written back
                // to the boxes after a set.
                _radio.BeginSetRadioSettings(settings, CreateStatusAsyncCallback("Set radio settings", _radio.EndSetRadioSettings));
            }
            catch (Exception ex)
            {
                SetStatusFail("Set radio settings", ex);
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
            this._labelChannel = new System.Windows.Forms.Label();
            this._labelNetworkId = new System.Windows.Forms.Label();
            this._textBoxChannel = new System.Windows.Forms.TextBox();
            this._textBoxNetworkId = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this._buttonSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelChannel
            // 
            this._labelChannel.Location = new System.Drawing.Point(4, 6);
            this._labelChannel.Name = "_labelChannel";
            this._labelChannel.Size = new System.Drawing.Size(80, 17);
            this._labelChannel.Text = "Channel:";
            // 
            // _labelNetworkId
            // 
            this._labelNetworkId.Location = new System.Drawing.Point(4, 35);
            this._labelNetworkId.Name = "_labelNetworkId";
            this._labelNetworkId.Size = new System.Drawing.Size(80, 17);
            this._labelNetworkId.Text = "Network ID:";
            // 
            // _textBoxChannel
            // 
            this._textBoxChannel.Location = new System.Drawing.Point(90, 3);
            this._textBoxChannel.Name = "_textBoxChannel";
            this._textBoxChannel.Size = new System.Drawing.Size(100, 23);
            this._textBoxChannel.TabIndex = 1;
            // 
            // _textBoxNetworkId
            // 
            this._textBoxNetworkId.Location = new System.Drawing.Point(90, 32);
            this._textBoxNetworkId.Name = "_textBoxNetworkId";
            this._textBoxNetworkId.Size = new System.Drawing.Size(100, 23);
            this._textBoxNetworkId.TabIndex = 2;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(4, 61);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(90, 23);
            this._buttonGet.TabIndex = 3;
            this._buttonGet.Text = "Get";
            this._buttonGet.Click += new System.EventHandler(OnGet);
            // 
            // _buttonSet
            // 
            this._buttonSet.Location = new System.Drawing.Point(100, 61);
            this._buttonSet.Name = "_buttonSet";
            this._buttonSet.Size = new System.Drawing.Size(90, 23);
            this._buttonSet.TabIndex = 4;
            this._buttonSet.Text = "Set";
            this._buttonSet.Click += new System.EventHandler(OnSet);
            // 
            // RadioConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._labelChannel);
            this.Controls.Add(this._labelNetworkId);
            this.Controls.Add(this._textBoxChannel);
            this.Controls.Add(this._textBoxNetworkId);
            this.Controls.Add(this._buttonGet);
            this.Controls.Add(this._buttonSet);
            this.Name = "RadioConfigurationControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.Controls.SetChildIndex(this._labelChannel, 0);
            this.Controls.SetChildIndex(this._labelNetworkId, 0);
            this.Controls.SetChildIndex(this._textBoxChannel, 0);
            this.Controls.SetChildIndex(this._textBoxNetworkId, 0);
            this.Controls.SetChildIndex(this._buttonGet, 0);
            this.Controls.SetChildIndex(this._buttonSet, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
