/*
 * Shows instrument correction values in a two-column list, filled once when the control is built
 * and again each time the Get button is clicked. UpdateValues clears the list and asks the
 * corrections source for three error kinds. For each one it gets back, it adds one row per angle,
 * formatted as an angle. Progress is reported through the base control's begin, success and fail
 * calls, and any exception turns the whole refresh into a failure.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.TotalStation.Corrections;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    internal class CorrectionsControl : StatusControl
    {
        /// <summary>
        /// Source of the error values, set once in the constructor and queried again on every
        /// refresh.
        /// </summary>
        private readonly ISsiCorrectionValues _corrections;

        private System.ComponentModel.IContainer components;
        private ListView listView;
        private Button buttonGet;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderValue;

        public CorrectionsControl(ISsiCorrectionValues corrections)
        {
            _corrections = corrections;
            InitializeComponent();
            // This must run after InitializeComponent, because UpdateValues writes into listView,
            // which is null until then.
            UpdateValues();
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void UpdateValues()
        {
            SetStatusBegin("Getting error values");
            // Clearing first keeps rows from piling up across refreshes; if a later call throws,
            // the rows added before the exception stay visible.
            listView.Items.Clear();

            try
            {
                var optical = _corrections.GetError<IOpticalCollimationError>();

                // A null result skips that error kind without a row and is not a failure; for
                // example, if only the trunnion error comes back, the list shows one row.
                if (optical != null)
                {
                    listView.Items.Add(new ListViewItem(new[]{
                        "Optical Collimation HA",
                        Units.Angles.Format(optical.HorizontalAngle)}));

                    listView.Items.Add(new ListViewItem(new[]{
                        "Optical Collimation VA",
                        Units.Angles.Format(optical.VerticalAngle)}));
                }

                var trunnion = _corrections.GetError<ITrunnionAxisError>();

                if (trunnion != null)
                {
                    listView.Items.Add(new ListViewItem(new[]{
                        "Trunnion Axis",
                        Units.Angles.Format(trunnion.Angle)}));
                }

                var tracker = _corrections.GetError<ITrackerCollimationError>();

                if (tracker != null)
                {
                    listView.Items.Add(new ListViewItem(new[]{
                        "Tracker Collimation HA",
                        Units.Angles.Format(tracker.HorizontalAngle)}));

                    listView.Items.Add(new ListViewItem(new[]{
                        "Tracker Collimation VA",
                        Units.Angles.Format(tracker.VerticalAngle)}));
                }

                SetStatusSuccess("Getting error values");
            }
            catch (Exception ex)
            {
                // Exceptions from any GetError call or from formatting end up here, so the status
                // shows failure instead of the exception propagating.
                SetStatusFail("Getting error values", ex);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this null check keeps Dispose from
            // throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.buttonGet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.Columns.Add(this.columnHeaderName);
            this.listView.Columns.Add(this.columnHeaderValue);
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.Location = new System.Drawing.Point(3, 30);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(238, 164);
            this.listView.TabIndex = 0;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 60;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 60;
            // 
            // buttonGet
            // 
            this.buttonGet.Location = new System.Drawing.Point(3, 4);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(110, 23);
            this.buttonGet.TabIndex = 1;
            this.buttonGet.Text = "Get Corrections";
            this.buttonGet.Click += new System.EventHandler(ButtonGetOnClick);
            // 
            // CorrectionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.listView);
            this.Name = "CorrectionsControl";
            this.Size = new System.Drawing.Size(244, 197);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
