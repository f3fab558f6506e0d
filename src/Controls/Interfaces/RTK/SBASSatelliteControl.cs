using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
	/// <summary>
	/// SBASSatelliteControl
    /// Implements an interface for the SBAS Satelite Settings
	/// </summary>
    public class SBASSatelliteControl : LinkParameterControl
    {
		private IContainer components;

        ILinkParameterSBASSatelliteSettings Settings { get; set; }

        public SBASSatelliteControl(ISsiRtkSurvey Interface)
            : base(Interface)
        {
            // The base constructor has already run its own InitializeComponent. This second call
            // sets Name and Size again, so the values here win.
            InitializeComponent();
            // The cast assumes the interface returns SBAS settings for this type. Any other result
            // makes the constructor throw. The same instance is then returned on every read of
            // LinkParameter.
            Settings = (ILinkParameterSBASSatelliteSettings)Interface.CreateLinkParameter(LinkParameterType.SbasSatelliteSettings);
        }

        public override ILinkParameter LinkParameter { get { return Settings; } }


		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SBASSatelliteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "SBASSatelliteControl";
            this.Size = new System.Drawing.Size(184, 69);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
