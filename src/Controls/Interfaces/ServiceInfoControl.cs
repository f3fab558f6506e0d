/*
 * Fills a details list with one Name and Value row per service-info item, read synchronously once
 * in the constructor with no later refresh.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.ServiceInfo;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    ///     Lists the instrument's service information as name and value rows.
    /// </summary>
    internal class ServiceInfoControl : UserControl
    {
        private ListView listView;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderValue;

        public ServiceInfoControl(ISsiServiceInfo serviceInfo)
        {
            InitializeComponent();

            try
            {
                foreach (var item in serviceInfo.GetServiceInfo())
                {
                    listView.Items.Add(new ListViewItem(new[] { item.Name, item.Value }));
                }
            }
            catch (Exception exception)
            {
                // This class derives from UserControl, not StatusControl, so errors go to a
                // message box; rows added before the exception stay in the list.
                MessageBox.Show(exception.Message, "Failed to get service information");
            }
        }

        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Columns.Add(this.columnHeaderName);
            this.listView.Columns.Add(this.columnHeaderValue);
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.Name = "listView";
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 100;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 100;
            // 
            // ServiceInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.listView);
            this.Name = "ServiceInfoControl";
            this.Size = new System.Drawing.Size(211, 132);
            this.ResumeLayout(false);
        }
    }
}
