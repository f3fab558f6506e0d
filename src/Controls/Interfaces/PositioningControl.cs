/*
 * Shows the latitude, longitude and height carried by the receiver's positioning events. The
 * constructor subscribes after the boxes exist, and Dispose unsubscribes. Each event is checked
 * for a coordinate observation, and its coordinates are read on the event's thread. Only the three
 * text writes go through SafeInvoke.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Shows each new position that the receiver reports.
    /// </summary>
    internal class PositioningControl : UserControl
    {
        private readonly ISsiPositioning _positioning;

        private Label _labelLatitude;
        private TextBox _textBoxLatitude;
        private Label _labelLongitude;
        private TextBox _textBoxLongitude;
        private Label _labelHeight;
        private TextBox _textBoxHeight;

        public PositioningControl(ISsiPositioning positioning)
        {
            _positioning = positioning;
            InitializeComponent();
            // Removed in Dispose.
            _positioning.NewPositioningObservations += OnNewPositioningObservations;
        }

        /// <summary>
        /// Only the disposing path touches the positioning object; Dispose(false) leaves the
        /// handler in place.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _positioning.NewPositioningObservations -= OnNewPositioningObservations;
            }
            base.Dispose(disposing);
        }

        private void OnNewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            // Observations without a coordinate leave the last position shown.
            var observations = e.GetObservations();
            // Checking first means GetObservation is only asked for a coordinate observation that
            // is present.
            if (!observations.HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
            {
                return;
            }
            // Reading the coordinates before SafeInvoke means the lambda captures only this value,
            // not the whole observation set.
            var coordinates = observations.GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
            this.SafeInvoke(() =>
            {
                // Latitude and longitude use the angle formatter; height uses the distance
                // formatter.
                _textBoxLatitude.Text = Units.Angles.Format(coordinates.Latitude);
                _textBoxLongitude.Text = Units.Angles.Format(coordinates.Longitude);
                _textBoxHeight.Text = Units.Distances.Format(coordinates.Height);
            });
        }

        private void InitializeComponent()
        {
            this._labelLatitude = new Label();
            this._textBoxLatitude = new TextBox();
            this._labelLongitude = new Label();
            this._textBoxLongitude = new TextBox();
            this._labelHeight = new Label();
            this._textBoxHeight = new TextBox();
            this.SuspendLayout();
            // 
            // _labelLatitude
            // 
            this._labelLatitude.Location = new System.Drawing.Point(4, 6);
            this._labelLatitude.Name = "_labelLatitude";
            this._labelLatitude.Size = new System.Drawing.Size(80, 20);
            this._labelLatitude.Text = "Latitude:";
            // 
            // _textBoxLatitude
            // 
            this._textBoxLatitude.Location = new System.Drawing.Point(90, 3);
            this._textBoxLatitude.Name = "_textBoxLatitude";
            this._textBoxLatitude.ReadOnly = true;
            this._textBoxLatitude.Size = new System.Drawing.Size(120, 23);
            this._textBoxLatitude.TabIndex = 0;
            // 
            // _labelLongitude
            // 
            this._labelLongitude.Location = new System.Drawing.Point(4, 35);
            this._labelLongitude.Name = "_labelLongitude";
            this._labelLongitude.Size = new System.Drawing.Size(80, 20);
            this._labelLongitude.Text = "Longitude:";
            // 
            // _textBoxLongitude
            // 
            this._textBoxLongitude.Location = new System.Drawing.Point(90, 32);
            this._textBoxLongitude.Name = "_textBoxLongitude";
            this._textBoxLongitude.ReadOnly = true;
            this._textBoxLongitude.Size = new System.Drawing.Size(120, 23);
            this._textBoxLongitude.TabIndex = 1;
            // 
            // _labelHeight
            // 
            this._labelHeight.Location = new System.Drawing.Point(4, 64);
            this._labelHeight.Name = "_labelHeight";
            this._labelHeight.Size = new System.Drawing.Size(80, 20);
            this._labelHeight.Text = "Height:";
            // 
            // _textBoxHeight
            // 
            this._textBoxHeight.Location = new System.Drawing.Point(90, 61);
            this._textBoxHeight.Name = "_textBoxHeight";
            this._textBoxHeight.ReadOnly = true;
            this._textBoxHeight.Size = new System.Drawing.Size(120, 23);
            this._textBoxHeight.TabIndex = 2;
            // 
            // PositioningControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._labelLatitude);
            this.Controls.Add(this._textBoxLatitude);
            this.Controls.Add(this._labelLongitude);
            this.Controls.Add(this._textBoxLongitude);
            this.Controls.Add(this._labelHeight);
            this.Controls.Add(this._textBoxHeight);
            this.Name = "PositioningControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.ResumeLayout(false);
        }
    }
}
