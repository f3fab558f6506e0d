/*
 * Shows a maximized dialog with a panel that fills it and draws a polar sky plot of the satellites
 * held in LastSatellites. The plot is redrawn whenever the form or the panel paints, or when a
 * caller invokes UpdateSatellitePainting after setting LastSatellites. Setting the property by
 * itself does not trigger a redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// SatellitePlotDialog.
    /// </summary>
    internal sealed class SatellitePlotDialog : Form
    {
        #region form
        /// <summary>
        /// The satellite plot panel.
        /// </summary>
        private Panel SatellitePlotPanel { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="SatellitePlotDialog" /> class.
        /// </summary>
        public SatellitePlotDialog()
        {
            this.ControlBox = true; //show the Ok button in windows mobile
            this.WindowState = FormWindowState.Maximized;
            MainMenu mainMenu = new MainMenu();
            this.Menu = mainMenu;

            SatellitePlotPanel = new Panel { Dock = DockStyle.Fill };
            // The panel covers the form and paints its own background after the form's OnPaint,
            // so the plot is drawn again whenever the panel paints.
            SatellitePlotPanel.Paint += (sender, e) => UpdateSatellitePainting();

            this.Controls.Add(SatellitePlotPanel);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.UpdateSatellitePainting();
        }

        public void UpdateSatellitePainting()
        {
            // The list is read once here, so one drawing pass uses a single snapshot of the
            // property.
            IEnumerable<ISatellite> satellites = LastSatellites;

            //Update plot panel
            if (SatellitePlotPanel == null)
            //plot has not yet been activated
            {
                return;
            }
            Panel p = SatellitePlotPanel;
            using (System.Drawing.Pen penBlack = new Pen(System.Drawing.Color.Black))
            using (System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(p.BackColor))
            {
                // The plot is a square in the top-left corner sized by the shorter panel side; a
                // 240x320 panel gives dim 239 and centre (119,119).
                int dim = new int[] { p.Height, p.Width }.Min() - 1;
                Point o = new Point(dim / 2, dim / 2);

                // Drawing goes through a Graphics created from the panel rather than a paint
                // event's, so the method also works when called outside a paint; it is released at
                // the end.
                System.Drawing.Graphics g = p.CreateGraphics();

                //Draw background
                g.FillRectangle(backBrush, new Rectangle(p.Location.X, p.Location.Y, p.Size.Width, p.Height));
                g.FillRectangle(Brushes.White, 0, 0, dim, dim);
                g.FillEllipse(Brushes.LightGray, 0, 0, dim, dim);
                for (int elevation = 0; elevation <= 90; elevation += 10)
                {
                    // The ring radius is cos(elevation)*dim/2: elevation 0 gives the full circle,
                    // and 90 shrinks to the centre. With dim 239 and elevation 60, o1 is 59 and
                    // the ring is 121 across.
                    int o1 = (int)((1.0 - Math.Cos((elevation / 180.0) * Math.PI)) * dim / 2.0);
                    g.DrawEllipse(penBlack, o1, o1, dim - 2 * o1, dim - 2 * o1);
                }

                //Draw satellites                
                if (satellites != null)
                {
                    foreach (ISatellite s in satellites.Where(s => s.Enabled))
                    {
                        // This uses the same projection as the rings, with azimuth 0 at the top
                        // and increasing clockwise. Azimuth and Elevation go straight into
                        // Math.Cos/Sin, so they are taken as radians.
                        int y = o.Y - (int)(Math.Cos(s.Azimuth) * Math.Cos(s.Elevation) * dim / 2.0);
                        int x = o.X + (int)(Math.Sin(s.Azimuth) * Math.Cos(s.Elevation) * dim / 2.0);
                        g.DrawLine(penBlack, x - 2, y, x + 2, y);
                        g.DrawLine(penBlack, x, y - 2, x, y + 2);
                        // Each cross is labelled with the satellite's type character followed by
                        // its number.
                        g.DrawString(s.SatelliteTypeChar.ToString(CultureInfo.CurrentCulture) + s.Number.ToString(CultureInfo.CurrentCulture), this.Font, Brushes.Black, x + 1, y + 1);
                    }
                }
                g.Dispose();
            }
        }
        public IEnumerable<ISatellite>
            LastSatellites { get; set; }
        #endregion
    }
}
