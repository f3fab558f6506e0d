/*
 * Supplies a correction data source of a fixed type that needs no user input, so the control has
 * no child controls. The type is given in the constructor, and each read of CorrectionDataSource
 * asks the RTK survey interface to create a data source of that type.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
    public class EmptyDataSourceControl : CorrectionDataSourceControl
    {
        private readonly CorrectionDataSourceType _correctionDataSourceType;
        private IContainer components;

        public EmptyDataSourceControl(ISsiRtkSurvey Interface, CorrectionDataSourceType correctionDataSourceType)
            : base(Interface)
        {
            _correctionDataSourceType = correctionDataSourceType;
            InitializeComponent();
        }

        /// <summary>
        /// Each read creates a new data source object through the interface instead of returning a
        /// cached one.
        /// </summary>
        public override ICorrectionDataSource CorrectionDataSource => Interface.CreateCorrectionDataSource(_correctionDataSourceType);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            Name = "EmptyDataSourceControl";
            Size = new Size(245, 183);
            ResumeLayout(false);
        }
    }
}
