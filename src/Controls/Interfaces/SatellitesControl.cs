/*
 * Fetches the tracked satellites asynchronously, shows them in a read-only grid and opens a plot
 * of the latest result. On completion, a Get stores the list in _lastSatellites and converts it to
 * a DataTable named Satellites, which the table style built in the constructor maps column by
 * column. Plot hands the stored list to a modal SatellitePlotDialog, so the plot shows whatever
 * the last completed Get returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Lists the satellites the receiver tracks, with azimuth and elevation in Units.Angles, and
    /// plots them.
    /// </summary>
    internal class SatellitesControl : StatusControl
    {
        private readonly ISsiSatellites _satellites;
        /// <summary>
        /// Null until the first Get completes; each later Get replaces it, and only OnPlot reads
        /// it.
        /// </summary>
        private IList<ISatellite> _lastSatellites;

        private System.ComponentModel.IContainer components;
        private DataGrid _dataGridSatellites;
        private Button _buttonGet;
        private Button _buttonPlot;

        public SatellitesControl(ISsiSatellites satellites)
        {
            _satellites = satellites;
            InitializeComponent();

            // The table style maps the columns of the table that ConvertToDataTable builds; the
            // angle columns paint their radians as Units.Angles text.
            var style = new DataGridTableStyle { MappingName = "Satellites" };
            // These mapping names have to match the column names that ConvertToDataTable produces
            // for the style to place them.
            style.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Number", HeaderText = "No.", Width = 30 });
            style.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "SatelliteType", HeaderText = "System", Width = 55 });
            style.GridColumnStyles.Add(AngleColumn("Azimuth"));
            style.GridColumnStyles.Add(AngleColumn("Elevation"));
            style.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Enabled", HeaderText = "Enabled", Width = 55 });
            _dataGridSatellites.TableStyles.Add(style);
        }

        /// <summary>
        /// Builds a 70-pixel column whose cells are drawn through FormatTextDelegate; the cell
        /// value is unboxed as double, so the table column must hold doubles or the cast throws.
        /// </summary>
        private CustomDataGridTextBoxColumn AngleColumn(string name)
        {
            return new CustomDataGridTextBoxColumn
            {
                MappingName = name,
                HeaderText = name,
                Width = 70,
                Owner = _dataGridSatellites,
                FormatTextDelegate = (column, value) => Units.Angles.Format((double)value)
            };
        }

        private void OnGetSatellites(object sender, EventArgs e)
        {
            SetStatusBegin("Get satellites");
            try
            {
                _satellites.BeginGetSatellites(CreateStatusAsyncCallback("Get satellites", ar =>
                {
                    IList<ISatellite> satellites = _satellites.EndGetSatellites(ar);
                    this.SafeInvoke(() =>
                    {
                        _lastSatellites = satellites;
                        DataTable table = satellites.ConvertToDataTable();
                        // The grid style added in the constructor has MappingName Satellites, so
                        // the table must carry this name to use it.
                        table.TableName = "Satellites";
                        _dataGridSatellites.DataSource = table;
                    });
                }));
            }
            catch (Exception ex)
            {
                SetStatusFail("Get satellites", ex);
            }
        }

        /// <summary>
        /// Plots the satellites of the last Get; before any Get the plot is empty.
        /// </summary>
        private void OnPlot(object sender, EventArgs e)
        {
            // The dialog is disposed as soon as ShowDialog returns; if no Get has finished yet, a
            // null list is passed in.
            using (var dialog = new SatellitePlotDialog { LastSatellites = _lastSatellites })
            {
                dialog.ShowDialog();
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
            this._dataGridSatellites = new System.Windows.Forms.DataGrid();
            this._buttonGet = new System.Windows.Forms.Button();
            this._buttonPlot = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _dataGridSatellites
            // 
            this._dataGridSatellites.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._dataGridSatellites.Location = new System.Drawing.Point(3, 3);
            this._dataGridSatellites.Name = "_dataGridSatellites";
            this._dataGridSatellites.ReadOnly = true;
            this._dataGridSatellites.RowHeadersVisible = false;
            this._dataGridSatellites.Size = new System.Drawing.Size(225, 180);
            this._dataGridSatellites.TabIndex = 0;
            // 
            // _buttonGet
            // 
            this._buttonGet.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._buttonGet.Location = new System.Drawing.Point(3, 189);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(100, 23);
            this._buttonGet.TabIndex = 1;
            this._buttonGet.Text = "Get";
            this._buttonGet.Click += new System.EventHandler(OnGetSatellites);
            // 
            // _buttonPlot
            // 
            this._buttonPlot.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._buttonPlot.Location = new System.Drawing.Point(109, 189);
            this._buttonPlot.Name = "_buttonPlot";
            this._buttonPlot.Size = new System.Drawing.Size(100, 23);
            this._buttonPlot.TabIndex = 2;
            this._buttonPlot.Text = "Plot";
            this._buttonPlot.Click += new System.EventHandler(OnPlot);
            // 
            // SatellitesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._dataGridSatellites);
            this.Controls.Add(this._buttonGet);
            this.Controls.Add(this._buttonPlot);
            this.Name = "SatellitesControl";
            this.Size = new System.Drawing.Size(231, 240);
            this.Controls.SetChildIndex(this._dataGridSatellites, 0);
            this.Controls.SetChildIndex(this._buttonGet, 0);
            this.Controls.SetChildIndex(this._buttonPlot, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
