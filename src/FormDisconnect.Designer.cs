using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
    partial class FormDisconnect : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panelActions;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.Panel panelDisconnectMode;
        private System.Windows.Forms.ComboBox comboBoxDisconnectMode;
        private System.Windows.Forms.Label labelDisconnectMode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.panelDisconnectMode = new System.Windows.Forms.Panel();
            this.comboBoxDisconnectMode = new System.Windows.Forms.ComboBox();
            this.labelDisconnectMode = new System.Windows.Forms.Label();
            this.panelActions.SuspendLayout();
            this.panelDisconnectMode.SuspendLayout();
            this.SuspendLayout();
            this.panelActions.Controls.Add(this.buttonCancel);
            this.panelActions.Controls.Add(this.buttonDisconnect);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelActions.Location = new System.Drawing.Point(0, 131);
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(233, 38);
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonCancel.Location = new System.Drawing.Point(8, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelOnClick);
            this.buttonDisconnect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonDisconnect.Location = new System.Drawing.Point(137, 10);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(85, 23);
            this.buttonDisconnect.TabIndex = 0;
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.Click += new System.EventHandler(this.ButtonDisconnectOnClick);
            this.panelDisconnectMode.Controls.Add(this.comboBoxDisconnectMode);
            this.panelDisconnectMode.Controls.Add(this.labelDisconnectMode);
            this.panelDisconnectMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDisconnectMode.Location = new System.Drawing.Point(0, 0);
            this.panelDisconnectMode.Name = "panelDisconnectMode";
            this.panelDisconnectMode.Size = new System.Drawing.Size(233, 44);
            this.comboBoxDisconnectMode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDisconnectMode.DisplayMember = "Name";
            this.comboBoxDisconnectMode.Location = new System.Drawing.Point(60, 12);
            this.comboBoxDisconnectMode.Name = "comboBoxDisconnectMode";
            this.comboBoxDisconnectMode.Size = new System.Drawing.Size(162, 23);
            this.comboBoxDisconnectMode.TabIndex = 0;
            this.labelDisconnectMode.Location = new System.Drawing.Point(8, 15);
            this.labelDisconnectMode.Name = "labelDisconnectMode";
            this.labelDisconnectMode.Size = new System.Drawing.Size(46, 20);
            this.labelDisconnectMode.Text = "Mode: ";
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(233, 169);
            this.Controls.Add(this.panelDisconnectMode);
            this.Controls.Add(this.panelActions);
            this.Name = "FormDisconnect";
            this.Text = "SSI - Disconnect";
            this.panelActions.ResumeLayout(false);
            this.panelDisconnectMode.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
