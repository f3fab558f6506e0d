using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection
{
    partial class BluetoothSocketControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code
		private Panel panelDeviceList;
		private Label label4;
		private Panel panelAddress;
		private Label label1;
		private ListView listViewDevList;
		private ColumnHeader columnDevName;
		private ColumnHeader columnAddress;
		private TextBox txtAddress;

		/// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.panelDeviceList = new System.Windows.Forms.Panel();
			this.listViewDevList = new System.Windows.Forms.ListView();
			this.columnDevName = new System.Windows.Forms.ColumnHeader();
			this.columnAddress = new System.Windows.Forms.ColumnHeader();
			this.label4 = new System.Windows.Forms.Label();
			this.panelAddress = new System.Windows.Forms.Panel();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panelDeviceList.SuspendLayout();
			this.panelAddress.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDeviceList
			// 
			this.panelDeviceList.Controls.Add(this.listViewDevList);
			this.panelDeviceList.Controls.Add(this.label4);
			this.panelDeviceList.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDeviceList.Location = new System.Drawing.Point(0, 30);
			this.panelDeviceList.Name = "panelDeviceList";
			this.panelDeviceList.Size = new System.Drawing.Size(160, 106);
			// 
			// listViewDevList
			// 
			this.listViewDevList.Columns.Add(this.columnDevName);
			this.listViewDevList.Columns.Add(this.columnAddress);
			this.listViewDevList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewDevList.FullRowSelect = true;
			this.listViewDevList.Location = new System.Drawing.Point(0, 20);
			this.listViewDevList.Name = "listViewDevList";
			this.listViewDevList.Size = new System.Drawing.Size(160, 86);
			this.listViewDevList.TabIndex = 11;
			this.listViewDevList.View = System.Windows.Forms.View.Details;
			this.listViewDevList.SelectedIndexChanged += new System.EventHandler(this.ListViewDevListSelectedIndexChanged);
			// 
			// columnDevName
			// 
			this.columnDevName.Text = "Name";
			this.columnDevName.Width = 60;
			// 
			// columnAddress
			// 
			this.columnAddress.Text = "Address";
			this.columnAddress.Width = 60;
			// 
			// label4
			// 
			this.label4.Dock = System.Windows.Forms.DockStyle.Top;
			this.label4.Location = new System.Drawing.Point(0, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(160, 20);
			this.label4.Text = "Devices:";
			// 
			// panelAddress
			// 
			this.panelAddress.Controls.Add(this.txtAddress);
			this.panelAddress.Controls.Add(this.label1);
			this.panelAddress.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelAddress.Location = new System.Drawing.Point(0, 0);
			this.panelAddress.Name = "panelAddress";
			this.panelAddress.Size = new System.Drawing.Size(160, 30);
			// 
			// txtAddress
			// 
			this.txtAddress.Location = new System.Drawing.Point(68, 3);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(89, 23);
			this.txtAddress.TabIndex = 11;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 20);
			this.label1.Text = "Address:";
			// 
			// BluetoothSocketControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panelDeviceList);
			this.Controls.Add(this.panelAddress);
			this.Name = "BluetoothSocketControl";
			this.Size = new System.Drawing.Size(160, 139);
			this.panelDeviceList.ResumeLayout(false);
			this.panelAddress.ResumeLayout(false);
			this.ResumeLayout(false);
		}
        #endregion
    }
}
