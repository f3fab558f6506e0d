using System.Collections.Generic;
using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Grid column that paints each cell's text through FormatTextDelegate instead of the default
    /// formatting.
    /// </summary>
    class CustomDataGridTextBoxColumn : DataGridTextBoxColumn
    {
        public FormatText FormatTextDelegate;
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
        {
            DrawBackground(g, bounds, rowNum, backBrush);

            // Leaves a 2-pixel margin on every side, so a 100x20 cell gets a 96x16 text area.
            bounds.Inflate(-2, -2);

            var r = new System.Drawing.RectangleF(bounds.X, bounds.Y,
                bounds.Width,
                bounds.Height);

            object cellValue = PropertyDescriptor.GetValue(source.List[rowNum]);


            // Both FormatTextDelegate and Owner must be set before the grid paints this column.
            g.DrawString(FormatTextDelegate(this, cellValue), 
                Owner.Font, foreBrush, r); 

        }

        private void DrawBackground(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, int rowNum, System.Drawing.Brush backBrush)
        {
            g.FillRectangle(backBrush, bounds);

        }

        /// <summary>
        /// The owning grid, whose font is used to draw the cell text.
        /// It needs to be set when the column is added to the table style. 
        /// </summary>
        public DataGrid Owner { private get; set; }
    }
}
