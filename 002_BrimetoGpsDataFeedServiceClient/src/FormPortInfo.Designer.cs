namespace Brimeto.GpsDataFeedServiceClient
{
    partial class FormPortInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listViewPorts = new System.Windows.Forms.ListView();
            this.columnPort = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnEnabled = new System.Windows.Forms.ColumnHeader();
            this.columnBaudRate = new System.Windows.Forms.ColumnHeader();
            this.columnParity = new System.Windows.Forms.ColumnHeader();
            this.columnOpened = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewPorts
            // 
            this.listViewPorts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnPort,
            this.columnName,
            this.columnEnabled,
            this.columnBaudRate,
            this.columnParity,
            this.columnOpened});
            this.listViewPorts.FullRowSelect = true;
            this.listViewPorts.Location = new System.Drawing.Point(12, 12);
            this.listViewPorts.Name = "listViewPorts";
            this.listViewPorts.Size = new System.Drawing.Size(420, 130);
            this.listViewPorts.TabIndex = 0;
            this.listViewPorts.View = System.Windows.Forms.View.Details;
            // 
            // columnPort
            // 
            this.columnPort.Text = "Virtual Port";
            this.columnPort.Width = 70;
            // 
            // columnName
            // 
            this.columnName.Text = "COM Port Name";
            this.columnName.Width = 100;
            // 
            // columnEnabled
            // 
            this.columnEnabled.Text = "Enabled";
            this.columnEnabled.Width = 60;
            // 
            // columnBaudRate
            // 
            this.columnBaudRate.Text = "Baud Rate";
            this.columnBaudRate.Width = 70;
            // 
            // columnParity
            // 
            this.columnParity.Text = "Parity";
            this.columnParity.Width = 55;
            // 
            // columnOpened
            // 
            this.columnOpened.Text = "Opened";
            this.columnOpened.Width = 60;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(357, 152);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            // 
            // FormPortInfo
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 187);
            this.Controls.Add(this.listViewPorts);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPortInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Brimeto GpsDataFeed Port Info";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewPorts;
        private System.Windows.Forms.ColumnHeader columnPort;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnEnabled;
        private System.Windows.Forms.ColumnHeader columnBaudRate;
        private System.Windows.Forms.ColumnHeader columnParity;
        private System.Windows.Forms.ColumnHeader columnOpened;
        private System.Windows.Forms.Button buttonClose;
    }
}
