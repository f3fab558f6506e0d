/*
 * Base control that supplies a status bar, a details button and timing for the operations of
 * derived controls. A derived class calls SetStatusBegin to restart the stopwatch. It then calls
 * SetStatusSuccess, which adds the elapsed seconds, or SetStatusFail, which adds the exception
 * message. CreateStatusAsyncCallback wraps an asynchronous end call in the same success-or-fail
 * reporting. All operations share one stopwatch, so starting a new operation restarts the timing.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls
{
	internal partial class StatusControl : UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Button _buttonStatusDetails;
		private Panel _panelStatusBarHost;
		private StatusBar _statusBar;
		/// <summary>
		/// Protected so derived designer code can place and order the status bar.
		/// </summary>
		protected Panel _panelStatusBar;
		private readonly Stopwatch watch = new Stopwatch();

		/// <summary> 
        /// Required public or protected constructor - do not modify 
        /// the contents of this constructor with the code editor.
		/// </summary>
		protected StatusControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Required protected method for status updates from derived class.
		/// </summary>
		protected void SetStatusBegin(string operation)
		{
			// Reset followed by Start restarts the count from zero.
			watch.Reset();
			watch.Start();
			SetStatus(string.Format("{0} ...", operation));
		}

		protected void SetStatusSuccess(string operation)
		{
			// Elapsed is read before Stop. For example, 1.234 s gives "Updating display ok in 1.23
			// sec".
			var duration = watch.Elapsed;
			watch.Stop();
			var time = string.Format(" in {0:0.00} sec", duration.TotalSeconds);
			SetStatus(string.Format("{0} ok{1}", operation, time));
		}

		protected void SetStatusFail(string operation, Exception e)
		{
			watch.Stop();
			SetStatus(string.Format("{0} failed ({1})", operation, e.Message));
		}

		protected AsyncCallback CreateStatusAsyncCallback(string name, Action<IAsyncResult> endCallDelegate)
		{
			// Any exception thrown by the end call is reported as a failure under the same name.
			return ar =>
				{
					try
					{
						endCallDelegate(ar);
						SetStatusSuccess(name);
					}
					catch (Exception e)
					{
						SetStatusFail(name, e);
					}
				};
		}

		protected void SetStatus(string status)
		{
			// A null or empty status hides the details button.
			var showDetailsButton = !string.IsNullOrEmpty(status);
			_buttonStatusDetails.SafeInvoke(() => _buttonStatusDetails.Visible = showDetailsButton);
			_statusBar.SafeInvoke(() => _statusBar.Text = status);
		}

		private void ButtonStatusDetailsOnClick(object sender, EventArgs e)
		{
			// Shows the current status bar text in a message box.
			MessageBox.Show(_statusBar.Text, "Current Status");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._buttonStatusDetails = new System.Windows.Forms.Button();
			this._panelStatusBarHost = new System.Windows.Forms.Panel();
			this._statusBar = new System.Windows.Forms.StatusBar();
			this._panelStatusBar = new System.Windows.Forms.Panel();
			this._panelStatusBarHost.SuspendLayout();
			this._panelStatusBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// _buttonStatusDetails
			// 
			this._buttonStatusDetails.Dock = System.Windows.Forms.DockStyle.Right;
			this._buttonStatusDetails.Location = new System.Drawing.Point(129, 0);
			this._buttonStatusDetails.Name = "_buttonStatusDetails";
			this._buttonStatusDetails.Size = new System.Drawing.Size(21, 23);
			this._buttonStatusDetails.TabIndex = 1;
			this._buttonStatusDetails.Text = "...";
			this._buttonStatusDetails.Click += new System.EventHandler(this.ButtonStatusDetailsOnClick);
			// 
			// _panelStatusBarHost
			// 
			this._panelStatusBarHost.Controls.Add(this._statusBar);
			this._panelStatusBarHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panelStatusBarHost.Location = new System.Drawing.Point(0, 0);
			this._panelStatusBarHost.Name = "_panelStatusBarHost";
			this._panelStatusBarHost.Size = new System.Drawing.Size(129, 23);
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(0, -1);
			this._statusBar.Name = "_statusBar";
			this._statusBar.Size = new System.Drawing.Size(129, 24);
			// 
			// _panelStatusBar
			// 
			this._panelStatusBar.Controls.Add(this._panelStatusBarHost);
			this._panelStatusBar.Controls.Add(this._buttonStatusDetails);
			this._panelStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._panelStatusBar.Location = new System.Drawing.Point(0, 127);
			this._panelStatusBar.Name = "_panelStatusBar";
			this._panelStatusBar.Size = new System.Drawing.Size(150, 23);
			// 
			// StatusControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this._panelStatusBar);
			this.Name = "StatusControl";
			this._panelStatusBarHost.ResumeLayout(false);
			this._panelStatusBar.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
