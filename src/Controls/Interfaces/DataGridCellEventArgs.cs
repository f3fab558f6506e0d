using System;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Carries the row and column index of a grid cell.
    /// </summary>
    class DataGridCellEventArgs : EventArgs
    {
        public DataGridCellEventArgs(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; set; }

        public int Column { get; set; }
    }

}
