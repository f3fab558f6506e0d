/*
 * Edits the settings of an RTX-via-satellite correction source and lets the user pick a tectonic
 * plate for it. Positioning observations keep the latitude, longitude and height boxes filled; the
 * lookup button parses them and starts an asynchronous plate query, whose callback lists each
 * returned plate with its inside flag and distance. Selecting a row copies its plate name into the
 * plate box, and the CorrectionDataSource getter parses that box into the plate stored on the
 * settings object. The settings object and the positioning subscription are set up only when the
 * created source is not null, and the subscription is removed on dispose.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
    /// <summary>
    /// Data source control to interact with RTX correction data source
    /// </summary>
    public class RTXDataSourceControl : CorrectionDataSourceControl
    {
        /// <summary>
        /// Kept only to unsubscribe in Dispose; stays null when the constructor skips the
        /// subscription.
        /// </summary>
        private readonly ISsiPositioning _positioning;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private TextBox txtAltitude;
        private TextBox txtLong;
        private TextBox txtLat;
        private Label label4;
        private Label label3;
        private Label label1;
        private Button btnGetTectonicPlates;
        private ListView listViewTectonicPlates;
        private ColumnHeader chPlate;
        private ColumnHeader chInside;
        private ColumnHeader chDistance;
        private TextBox txtPlate;
        private Label label2;

        /// <summary>
        /// RTX Data Source Settings
        /// </summary>
        private ICorrectionDataSourceRtxViaSatelliteSettings Settings { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RTXDataSourceControl"/> class.
        /// </summary>
        /// <param name="Interface">The interface.</param>
        /// <param name="positioning">The positioning interface.</param>
        public RTXDataSourceControl(ISsiRtkSurvey Interface, ISsiPositioning positioning) : base(Interface)
        {
            InitializeComponent();
            Settings = (ICorrectionDataSourceRtxViaSatelliteSettings)Interface.CreateCorrectionDataSource(CorrectionDataSourceType.RtxViaSatellite);

            // When the created source is null, neither the public property nor _positioning is set
            // and no observations arrive.
            if (Settings != null)
            {
                CorrectionDataSourceRtxViaSatellite = Settings;
                _positioning = positioning;
                positioning.NewPositioningObservations += new EventHandler<PositioningObservationEventArgs>(positioning_NewPositioningObservations);
                // Shows the stored plate as its enum name, the same form the getter parses back.
                this.txtPlate.Text = Settings.TectonicPlate.ToString();              
            }
        }

        void positioning_NewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            this.SafeInvoke(delegate
            {
                // Observations without a coordinate leave the boxes unchanged; values are written
                // with the current culture, matching the culture double.Parse uses when the lookup
                // button reads them back.
                var observations = e.GetObservations();
                if (observations.HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
                {
                    var coordinates = observations.GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;

                    this.txtLat.Text = coordinates.Latitude.ToString(CultureInfo.CurrentCulture);
                    this.txtLong.Text = coordinates.Longitude.ToString(CultureInfo.CurrentCulture);
                    this.txtAltitude.Text = coordinates.Height.ToString(CultureInfo.CurrentCulture);
                }
            });
        }

        /// <summary>
        /// Gets or sets the RTX via satellite correction data source.
        /// </summary>
        public ICorrectionDataSourceRtxViaSatelliteSettings CorrectionDataSourceRtxViaSatellite { get; set; }

        /// <summary>
        /// Gets the correction data source.
        /// </summary>
        /// <value>The correction data source.</value>
        public override ICorrectionDataSource CorrectionDataSource
        {
            get
            {
                // An empty box maps to NotProvided; any other text must be a plate name, matched
                // without regard to case, such as the text copied from a list row.
                if (string.IsNullOrEmpty(this.txtPlate.Text))
                {
                    CorrectionDataSourceRtxViaSatellite.TectonicPlate = TectonicPlate.NotProvided;
                }
                else
                {
                    CorrectionDataSourceRtxViaSatellite.TectonicPlate = (TectonicPlate)Enum.Parse(typeof(TectonicPlate), this.txtPlate.Text, true);
                }           

                return CorrectionDataSourceRtxViaSatellite;
            }
        }

        private void btnGetTectonicPlates_Click(object sender, EventArgs e)
        {
            // The settings are taken without the getter, which can't parse the status or error text
            // of an earlier lookup in the plate box.
            var dataSource = CorrectionDataSourceRtxViaSatellite;
            Coordinates coordinates = null;
            try
            {
                // A box that fails to parse shows the message and no query starts.
                double lat = double.Parse(this.txtLat.Text);
                double lon = double.Parse(this.txtLong.Text);
                double alt = double.Parse(this.txtAltitude.Text);
                // The constructor takes latitude first, then longitude, then height.
                coordinates = new Coordinates(lat, lon, alt);
            }
            catch(Exception)
            {
                MessageBox.Show("Wrong coordinates format");
                return;
            }

            // Old rows are cleared and the plate box holds status text until the callback replaces
            // it.
            listViewTectonicPlates.Items.Clear();
            txtPlate.Text = "Identifying Tectonic Plates";
            dataSource.BeginGetTectonicPlates(coordinates, OnGetTectonicPlatesCompleted);
        }

        private void OnGetTectonicPlatesCompleted(IAsyncResult ar)
        {
            this.SafeInvoke(delegate
            {
                try
                {
                    // The query is ended on the same settings object that began it; an exception
                    // from it lands in the catch and its message goes into the plate box instead
                    // of rows.
                    var platesInfo = CorrectionDataSourceRtxViaSatellite.EndGetTectonicPlates(ar);
                    foreach (var p in platesInfo)
                    {
                        var lvi = new ListViewItem(new string[] { p.TectonicPlate.ToString(), p.Inside.ToString(), p.Distance.ToString(CultureInfo.CurrentCulture) });
                        listViewTectonicPlates.Items.Add(lvi);
                    }

                    // Clearing the box after a successful query makes the getter yield NotProvided
                    // until the user selects a row.
                    this.txtPlate.Text = String.Empty;
                }
                catch (Exception ex)
                {
                    txtPlate.Text = "GetTectonicPlate:" + ex.Message;
                }
            });
        }

        private void listViewTectonicPlates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty selection, as when rows are cleared, leaves the plate box as it is; the
            // first column holds the plate's enum name.
            if (listViewTectonicPlates.SelectedIndices.Count != 0)
            {
                txtPlate.Text = listViewTectonicPlates.Items[listViewTectonicPlates.SelectedIndices[0]].Text;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unsubscribing stops the positioning interface from holding a reference to this
            // control and calling it after disposal.
            if (disposing && _positioning != null)
            {
                _positioning.NewPositioningObservations -= positioning_NewPositioningObservations;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the button Click and the list's SelectedIndexChanged handlers; Details view shows
        /// the three columns for plate, inside flag and distance.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtPlate = new TextBox();
            this.label2 = new Label();
            this.listViewTectonicPlates = new ListView();
            this.chPlate = new ColumnHeader();
            this.chInside = new ColumnHeader();
            this.chDistance = new ColumnHeader();
            this.btnGetTectonicPlates = new Button();
            this.txtAltitude = new TextBox();
            this.txtLong = new TextBox();
            this.txtLat = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.txtPlate);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.listViewTectonicPlates);
            this.panel1.Controls.Add(this.btnGetTectonicPlates);
            this.panel1.Controls.Add(this.txtAltitude);
            this.panel1.Controls.Add(this.txtLong);
            this.panel1.Controls.Add(this.txtLat);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 183);
            // 
            // txtPlate
            // 
            this.txtPlate.Location = new System.Drawing.Point(162, 157);
            this.txtPlate.Name = "txtPlate";
            this.txtPlate.Size = new System.Drawing.Size(75, 23);
            this.txtPlate.TabIndex = 51;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 157);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(153, 20);
            this.label2.Text = "Selected Tectonic Plate:";
            // 
            // listViewTectonicPlates
            // 
            this.listViewTectonicPlates.Columns.Add(this.chPlate);
            this.listViewTectonicPlates.Columns.Add(this.chInside);
            this.listViewTectonicPlates.Columns.Add(this.chDistance);
            this.listViewTectonicPlates.Location = new System.Drawing.Point(3, 83 + 4);
            this.listViewTectonicPlates.Name = "listViewTectonicPlates";
            this.listViewTectonicPlates.Size = new System.Drawing.Size(235, 67);
            this.listViewTectonicPlates.TabIndex = 48;
            this.listViewTectonicPlates.View = System.Windows.Forms.View.Details;
            this.listViewTectonicPlates.SelectedIndexChanged += new EventHandler(listViewTectonicPlates_SelectedIndexChanged);
            // 
            // chPlate
            // 
            this.chPlate.Text = "Plate";
            this.chPlate.Width = 80;
            // 
            // chInside
            // 
            this.chInside.Text = "Inside";
            this.chInside.Width = 60;
            // 
            // chDistance
            // 
            this.chDistance.Text = "Distance";
            this.chDistance.Width = 60;
            // 
            // btnGetTectonicPlates
            // 
            this.btnGetTectonicPlates.Location = new System.Drawing.Point(3 + 81, 61);
            this.btnGetTectonicPlates.Name = "btnGetTectonicPlates";
            this.btnGetTectonicPlates.Size = new System.Drawing.Size(153, 23);
            this.btnGetTectonicPlates.TabIndex = 47;
            this.btnGetTectonicPlates.Text = "Get Tectonic Plates";
            this.btnGetTectonicPlates.Click += new EventHandler(btnGetTectonicPlates_Click);
            // 
            // txtAltitude
            // 
            this.txtAltitude.Location = new System.Drawing.Point(162 + 3, 32);
            this.txtAltitude.Name = "txtAltitude";
            this.txtAltitude.Size = new System.Drawing.Size(73, 23);
            this.txtAltitude.TabIndex = 41;
            // 
            // txtLong
            // 
            this.txtLong.Location = new System.Drawing.Point(81 + 3, 32);
            this.txtLong.Name = "txtLong";
            this.txtLong.Size = new System.Drawing.Size(75, 23);
            this.txtLong.TabIndex = 40;
            // 
            // txtLat
            // 
            this.txtLat.Location = new System.Drawing.Point(3, 32);
            this.txtLat.Name = "txtLat";
            this.txtLat.Size = new System.Drawing.Size(75, 23);
            this.txtLat.TabIndex = 39;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(162 + 3, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 20);
            this.label4.Text = "Alt.:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(81 + 3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 20);
            this.label3.Text = "Long.:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 20);
            this.label1.Text = "Lat.:";
            // 
            // RTXDataSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Name = "RTXDataSourceControl";
            this.Size = new System.Drawing.Size(245, 183);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
