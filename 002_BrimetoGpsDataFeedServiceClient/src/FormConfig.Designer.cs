namespace Brimeto.GpsDataFeedServiceClient
{
    partial class FormConfig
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
            this.dataGridViewPorts = new System.Windows.Forms.DataGridView();
            this.columnPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnBaudRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnParity = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPorts)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPorts
            // 
            this.dataGridViewPorts.AllowUserToAddRows = false;
            this.dataGridViewPorts.AllowUserToDeleteRows = false;
            this.dataGridViewPorts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPort,
            this.columnName,
            this.columnEnabled,
            this.columnBaudRate,
            this.columnParity});
            this.dataGridViewPorts.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewPorts.Name = "dataGridViewPorts";
            this.dataGridViewPorts.RowHeadersVisible = false;
            this.dataGridViewPorts.Size = new System.Drawing.Size(420, 150);
            this.dataGridViewPorts.TabIndex = 0;
            // 
            // columnPort
            // 
            this.columnPort.HeaderText = "Virtual Port";
            this.columnPort.Name = "columnPort";
            this.columnPort.ReadOnly = true;
            this.columnPort.Width = 70;
            // 
            // columnName
            // 
            this.columnName.HeaderText = "COM Port Name";
            this.columnName.Name = "columnName";
            // 
            // columnEnabled
            // 
            this.columnEnabled.HeaderText = "Enabled";
            this.columnEnabled.Name = "columnEnabled";
            this.columnEnabled.Width = 60;
            // 
            // columnBaudRate
            // 
            this.columnBaudRate.HeaderText = "Baud Rate";
            this.columnBaudRate.Name = "columnBaudRate";
            this.columnBaudRate.Width = 80;
            // 
            // columnParity
            // 
            this.columnParity.HeaderText = "Parity";
            this.columnParity.Name = "columnParity";
            this.columnParity.Width = 80;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(276, 172);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(357, 172);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormConfig
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(444, 207);
            this.Controls.Add(this.dataGridViewPorts);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Brimeto GpsDataFeed Config";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPorts)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewPorts;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBaudRate;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnParity;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
