using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
    partial class FormConnect : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panelActions;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Panel panelConnectionType;
        private System.Windows.Forms.ComboBox comboBoxConnectionType;
        private System.Windows.Forms.Label labelConnectionType;
        private System.Windows.Forms.Panel panelParameters;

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
            this.buttonConnect = new System.Windows.Forms.Button();
            this.panelConnectionType = new System.Windows.Forms.Panel();
            this.comboBoxConnectionType = new System.Windows.Forms.ComboBox();
            this.labelConnectionType = new System.Windows.Forms.Label();
            this.panelParameters = new System.Windows.Forms.Panel();
            this.panelActions.SuspendLayout();
            this.panelConnectionType.SuspendLayout();
            this.SuspendLayout();
            this.panelActions.Controls.Add(this.buttonCancel);
            this.panelActions.Controls.Add(this.buttonConnect);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelActions.Location = new System.Drawing.Point(0, 231);
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(233, 38);
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonCancel.Location = new System.Drawing.Point(8, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelOnClick);
            this.buttonConnect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonConnect.Location = new System.Drawing.Point(137, 10);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(85, 23);
            this.buttonConnect.TabIndex = 2;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Click += new System.EventHandler(this.ButtonConnectOnClick);
            this.panelConnectionType.Controls.Add(this.comboBoxConnectionType);
            this.panelConnectionType.Controls.Add(this.labelConnectionType);
            this.panelConnectionType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelConnectionType.Location = new System.Drawing.Point(0, 0);
            this.panelConnectionType.Name = "panelConnectionType";
            this.panelConnectionType.Size = new System.Drawing.Size(233, 44);
            this.comboBoxConnectionType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConnectionType.Location = new System.Drawing.Point(60, 12);
            this.comboBoxConnectionType.Name = "comboBoxConnectionType";
            this.comboBoxConnectionType.Size = new System.Drawing.Size(162, 23);
            this.comboBoxConnectionType.TabIndex = 0;
            this.comboBoxConnectionType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxConnectionTypeOnSelectedIndexChanged);
            this.labelConnectionType.Location = new System.Drawing.Point(8, 15);
            this.labelConnectionType.Name = "labelConnectionType";
            this.labelConnectionType.Size = new System.Drawing.Size(46, 20);
            this.labelConnectionType.Text = "Type: ";
            this.panelParameters.AutoScroll = true;
            this.panelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelParameters.Location = new System.Drawing.Point(0, 44);
            this.panelParameters.Name = "panelParameters";
            this.panelParameters.Size = new System.Drawing.Size(233, 187);
            this.panelParameters.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(233, 269);
            this.Controls.Add(this.panelParameters);
            this.Controls.Add(this.panelConnectionType);
            this.Controls.Add(this.panelActions);
            this.Name = "FormConnect";
            this.Text = "SSI - Connect";
            this.panelActions.ResumeLayout(false);
            this.panelConnectionType.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
