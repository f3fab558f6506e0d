/*
 * Lists the observations of one container in a three-column list view: horizontal angle, vertical
 * angle and slope distance. Nothing is subscribed to; callers push data through Clear and
 * SetMeasurement. Both methods do their work on the list view through SafeInvoke.
 */
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Shows the observations of a measurement, one row each: HA, VA and slope distance.
    /// </summary>
    internal class ObservationContainerControl : UserControl
    {
        private ListView _listViewObservations;
        private ColumnHeader _columnHa;
        private ColumnHeader _columnVa;
        private ColumnHeader _columnSlopeDistance;

        public ObservationContainerControl()
        {
            InitializeComponent();
        }

        /// <summary>Empties the list; may be called from any thread.</summary>
        public void Clear()
        {
            _listViewObservations.SafeInvoke(() => _listViewObservations.Items.Clear());
        }

        /// <summary>Shows the container's observations; may be called from any thread.</summary>
        public void SetMeasurement(IObservationContainer observationContainer)
        {
            _listViewObservations.SafeInvoke(() =>
            {
                // Clearing first makes a second call replace the rows rather than append to them.
                // A container with no observations leaves the list empty.
                _listViewObservations.Items.Clear();
                foreach (var observation in observationContainer.Observations)
                {
                    // Subitem order must match the column order set in InitializeComponent: HA,
                    // VA, then slope distance. Angles and distance use different formatters.
                    _listViewObservations.Items.Add(new ListViewItem(new[]
                    {
                        Units.Angles.Format(observation.HorizontalAngle),
                        Units.Angles.Format(observation.VerticalAngle),
                        Units.Distances.Format(observation.SlopeDistance),
                    }));
                }
            });
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._listViewObservations = new System.Windows.Forms.ListView();
            this._columnHa = new System.Windows.Forms.ColumnHeader();
            this._columnVa = new System.Windows.Forms.ColumnHeader();
            this._columnSlopeDistance = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _listViewObservations
            // 
            this._listViewObservations.Columns.Add(this._columnHa);
            this._listViewObservations.Columns.Add(this._columnVa);
            this._listViewObservations.Columns.Add(this._columnSlopeDistance);
            this._listViewObservations.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listViewObservations.FullRowSelect = true;
            this._listViewObservations.Name = "_listViewObservations";
            this._listViewObservations.TabIndex = 0;
            this._listViewObservations.View = System.Windows.Forms.View.Details;
            // 
            // _columnHa
            // 
            this._columnHa.Text = "HA";
            this._columnHa.Width = 90;
            // 
            // _columnVa
            // 
            this._columnVa.Text = "VA";
            this._columnVa.Width = 90;
            // 
            // _columnSlopeDistance
            // 
            this._columnSlopeDistance.Text = "Slope dist.";
            this._columnSlopeDistance.Width = 90;
            // 
            // ObservationContainerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._listViewObservations);
            this.Name = "ObservationContainerControl";
            this.Size = new System.Drawing.Size(283, 181);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
