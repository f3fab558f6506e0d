/*
 * Drives an RTX quick start: it shows the initialization state, lets the user enter or copy in the
 * latest received coordinates, and starts the two asynchronous steps, seeding a reference position
 * and completing initialization. The constructor subscribes to the positioning and quick-start
 * events, and Dispose unsubscribes them, so the control has to be disposed to release those
 * subscriptions. Position events only cache the newest coordinate, and the Current button copies
 * it into the text boxes using the shared unit formats. Each Begin call is reported through the
 * inherited status methods, and its callback calls the matching End method, turning any exception
 * into a failed status.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    internal class RtxQuickStartControl : StatusControl
    {
        private readonly ISsiRtxQuickStartBeta _rtxQuickStart;
        /// <summary>
        /// Newest coordinate from the positioning event; null until the first coordinate
        /// observation arrives.
        /// </summary>
        private Coordinates _lastCurrent;
        private readonly ISsiPositioning _positioning;

        private System.ComponentModel.IContainer components;
        private TextBox textBox5;
        private Button button4;
        private TextBox txtInitializationState;
        private TextBox txtLong;
        private Label label3;
        private TextBox txtLat;
        private Label label4;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label label1;
        private TextBox txtHeight;
        private Button btnCurrent;
        private Label label2;
        private Button btnComplete;
        private Button btnInitialize;

        public RtxQuickStartControl(ISsiRtxQuickStartBeta rtxQuickStart, ISsiPositioning positioning)
        {
            _rtxQuickStart = rtxQuickStart;
            _positioning = positioning;
            InitializeComponent();
            // Shows the state at construction, because the change event only reports later
            // transitions.
            txtInitializationState.Text = _rtxQuickStart.CurrentState.ToString();
            _positioning.NewPositioningObservations += PositioningOnNewPositioningObservations;
            _rtxQuickStart.RtxInitializationStateChanged += RtxQuickStartOnRtxInitializationStateChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _positioning.NewPositioningObservations -= PositioningOnNewPositioningObservations;
                _rtxQuickStart.RtxInitializationStateChanged -= RtxQuickStartOnRtxInitializationStateChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void RtxQuickStartOnRtxInitializationStateChanged(object sender, RtxInitializationStateChangedEventArgs e)
        {
            // The state-change event can be raised outside the UI thread, so the text box update
            // goes through SafeInvoke.
            this.SafeInvoke(() => { txtInitializationState.Text = e.State.ToString(); });
        }

        private void PositioningOnNewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            var observationContainer = e.GetObservations();

            // Observation sets without a coordinate leave the cached value unchanged.
            if (observationContainer.HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
            {
                _lastCurrent = observationContainer.GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
            }
        }

        private void btnCurrent_Click(object sender, EventArgs e)
        {
            // Before any coordinate has arrived, the click does nothing.
            if (_lastCurrent != null)
            {
                txtLat.Text = Units.Angles.Format(_lastCurrent.Latitude);
                txtLong.Text = Units.Angles.Format(_lastCurrent.Longitude);
                txtHeight.Text = Units.Distances.Format(_lastCurrent.Height);
            }
        }

        private void btnInitialize_Click(object sender, EventArgs e)
        {
            SetStatusBegin("Initialize RTX position");
            try
            {
                // All three fields are parsed before the request is made, so one bad value stops
                // the call. Only FormatException is caught here.
                var latitude = Units.Angles.Parse(txtLat.Text);
                var longitude = Units.Angles.Parse(txtLong.Text);
                var height = Units.Distances.Parse(txtHeight.Text);
                _rtxQuickStart.BeginInitRtxReferencePosition(new Coordinates(latitude, longitude, height),
                    OnInitRtxReferencePositionCompleted);
            }
            catch (FormatException)
            {
                SetStatus("Parsing Coordinate values failed.");
            }
        }

        private void OnInitRtxReferencePositionCompleted(IAsyncResult ar)
        {
            try
            {
                // Any exception from ending the call is reported as a failed status instead of
                // escaping the callback.
                _rtxQuickStart.EndInitRtxReferencePosition(ar);
                SetStatusSuccess("Initialize RTX position");
            }
            catch (Exception exception)
            {
                SetStatusFail("Initialize RTX position", exception);
            }
        }

        private void btnComplete_Click(object sender, EventArgs e)
        {
            SetStatusBegin("Complete RTX initialization");

            // There is no input to check here; success or failure is reported only from the
            // callback.
            _rtxQuickStart.BeginCompleteInitialization(OnCompleteInitializationCompleted);

        }

        private void OnCompleteInitializationCompleted(IAsyncResult ar)
        {
            try
            {
                _rtxQuickStart.EndCompleteInitialization(ar);
                SetStatusSuccess("Complete RTX initialization");
            }
            catch (Exception exception)
            {
                SetStatusFail("Complete RTX initialization", exception);
            }
        }

        /// <summary>
        /// Builds two tabs. "State" shows the initialization state, and "Initialization" holds the
        /// coordinate fields and the Current, Initialize and Complete buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox5 = new TextBox();
            this.button4 = new Button();
            this.txtInitializationState = new TextBox();
            this.txtLong = new TextBox();
            this.label3 = new Label();
            this.txtLat = new TextBox();
            this.label4 = new Label();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.label2 = new Label();
            this.tabPage2 = new TabPage();
            this.btnComplete = new Button();
            this.btnInitialize = new Button();
            this.label1 = new Label();
            this.txtHeight = new TextBox();
            this.btnCurrent = new Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox5
            // 
            this.textBox5.Location = new Point(121, 13);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(100, 23);
            this.textBox5.TabIndex = 1;
            // 
            // button4
            // 
            this.button4.Location = new Point(7, 14);
            this.button4.Name = "button4";
            this.button4.Size = new Size(72, 23);
            this.button4.TabIndex = 0;
            this.button4.Text = "button3";
            // 
            // txtInitializationState
            // 
            this.txtInitializationState.Location = new Point(3, 27);
            this.txtInitializationState.Name = "txtInitializationState";
            this.txtInitializationState.Size = new Size(171, 23);
            this.txtInitializationState.TabIndex = 0;
            // 
            // txtLong
            // 
            this.txtLong.Location = new Point(89, 30);
            this.txtLong.Name = "txtLong";
            this.txtLong.Size = new Size(80, 23);
            this.txtLong.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new Point(3, 2);
            this.label3.Name = "label3";
            this.label3.Size = new Size(64, 20);
            this.label3.Text = "Latitude";
            // 
            // txtLat
            // 
            this.txtLat.Location = new Point(89, 1);
            this.txtLat.Name = "txtLat";
            this.txtLat.Size = new Size(80, 23);
            this.txtLat.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new Point(3, 31);
            this.label4.Name = "label4";
            this.label4.Size = new Size(80, 20);
            this.label4.Text = "Longitude";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(259, 121);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtInitializationState);
            this.tabPage1.Location = new Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(251, 92);
            this.tabPage1.Text = "State";
            // 
            // label2
            // 
            this.label2.Location = new Point(3, 4);
            this.label2.Name = "label2";
            this.label2.Size = new Size(153, 20);
            this.label2.Text = "RtxInitialization State";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnComplete);
            this.tabPage2.Controls.Add(this.btnInitialize);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.txtHeight);
            this.tabPage2.Controls.Add(this.btnCurrent);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.txtLat);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.txtLong);
            this.tabPage2.Location = new Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(251, 115);
            this.tabPage2.Text = "Initialization";
            // 
            // btnComplete
            // 
            this.btnComplete.Location = new Point(89, 92);
            this.btnComplete.Name = "btnComplete";
            this.btnComplete.Size = new Size(73, 23);
            this.btnComplete.TabIndex = 11;
            this.btnComplete.Text = "Complete";
            this.btnComplete.Click += new EventHandler(this.btnComplete_Click);
            // 
            // btnInitialize
            // 
            this.btnInitialize.Location = new Point(3, 92);
            this.btnInitialize.Name = "btnInitialize";
            this.btnInitialize.Size = new Size(73, 23);
            this.btnInitialize.TabIndex = 10;
            this.btnInitialize.Text = "Initialize";
            this.btnInitialize.Click += new EventHandler(this.btnInitialize_Click);
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 60);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 20);
            this.label1.Text = "Height";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new Point(89, 59);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new Size(80, 23);
            this.txtHeight.TabIndex = 8;
            // 
            // btnCurrent
            // 
            this.btnCurrent.Location = new Point(175, 30);
            this.btnCurrent.Name = "btnCurrent";
            this.btnCurrent.Size = new Size(73, 23);
            this.btnCurrent.TabIndex = 6;
            this.btnCurrent.Text = "<-Current";
            this.btnCurrent.Click += new EventHandler(this.btnCurrent_Click);
            // 
            // RtxQuickStartControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.tabControl1);
            this.Name = "RtxQuickStartControl";
            this.Size = new Size(259, 144);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
