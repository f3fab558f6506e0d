using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
	public partial class CorrectionDataSourceControl : UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected ISsiRtkSurvey Interface { get; set; }
		protected ControlStatusUpdate ControlStatusUpdate;

		protected CorrectionDataSourceControl(ISsiRtkSurvey _interface, ControlStatusUpdate controlStatusUpdate)
		{
			InitializeComponent();
			Interface = _interface;
			ControlStatusUpdate += controlStatusUpdate;
		}

		protected CorrectionDataSourceControl(ISsiRtkSurvey _interface)
		{
			InitializeComponent();
			Interface = _interface;
		}

		CorrectionDataSourceControl()
		{
			ControlStatusUpdate = null;
			Interface = null;
		}

		public virtual ICorrectionDataSource CorrectionDataSource
		{
			get { return null; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CorrectionDataSourceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "CorrectionDataSourceControl";
			this.Size = new System.Drawing.Size(245, 69);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
