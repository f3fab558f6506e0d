namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    internal partial class PowerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxBatteries = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxLevel = new System.Windows.Forms.TextBox();
            this.textBoxState = new System.Windows.Forms.TextBox();
            this.textBoxCharging = new System.Windows.Forms.TextBox();
            this.textBoxCurrent = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // listBoxBatteries
            // 
            this.listBoxBatteries.DisplayMember = "Name";
            this.listBoxBatteries.Location = new System.Drawing.Point(3, 66);
            this.listBoxBatteries.Name = "listBoxBatteries";
            this.listBoxBatteries.Size = new System.Drawing.Size(100, 98);
            this.listBoxBatteries.TabIndex = 0;
            this.listBoxBatteries.SelectedIndexChanged += new System.EventHandler(this.ListBoxBatteriesOnSelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 20);
            this.label1.Text = "Current Power Source:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Batteries:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(128, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 20);
            this.label3.Text = "Level:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(130, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 20);
            this.label4.Text = "State:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(109, 133);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 20);
            this.label5.Text = "Charging:";
            // 
            // textBoxLevel
            // 
            this.textBoxLevel.Location = new System.Drawing.Point(179, 72);
            this.textBoxLevel.Name = "textBoxLevel";
            this.textBoxLevel.ReadOnly = true;
            this.textBoxLevel.Size = new System.Drawing.Size(100, 23);
            this.textBoxLevel.TabIndex = 6;
            // 
            // textBoxState
            // 
            this.textBoxState.Location = new System.Drawing.Point(179, 101);
            this.textBoxState.Name = "textBoxState";
            this.textBoxState.ReadOnly = true;
            this.textBoxState.Size = new System.Drawing.Size(100, 23);
            this.textBoxState.TabIndex = 7;
            // 
            // textBoxCharging
            // 
            this.textBoxCharging.Location = new System.Drawing.Point(179, 130);
            this.textBoxCharging.Name = "textBoxCharging";
            this.textBoxCharging.ReadOnly = true;
            this.textBoxCharging.Size = new System.Drawing.Size(100, 23);
            this.textBoxCharging.TabIndex = 8;
            // 
            // textBoxCurrent
            // 
            this.textBoxCurrent.Location = new System.Drawing.Point(151, 4);
            this.textBoxCurrent.Name = "textBoxCurrent";
            this.textBoxCurrent.ReadOnly = true;
            this.textBoxCurrent.Size = new System.Drawing.Size(128, 23);
            this.textBoxCurrent.TabIndex = 9;
            // 
            // PowerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.textBoxCurrent);
            this.Controls.Add(this.textBoxCharging);
            this.Controls.Add(this.textBoxState);
            this.Controls.Add(this.textBoxLevel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxBatteries);
            this.Name = "PowerControl";
            this.Size = new System.Drawing.Size(285, 167);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox listBoxBatteries;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxLevel;
        private System.Windows.Forms.TextBox textBoxState;
        private System.Windows.Forms.TextBox textBoxCharging;
        private System.Windows.Forms.TextBox textBoxCurrent;
    }
}
