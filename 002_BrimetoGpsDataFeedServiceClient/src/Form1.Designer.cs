namespace Brimeto.GpsDataFeedServiceClient
{
    partial class Form1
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMIEnableLog = new System.Windows.Forms.ToolStripMenuItem();
            this.configToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.axVSPortAx5 = new AxVSPortLib.AxVSPortAx();
            this.axVSPortAx4 = new AxVSPortLib.AxVSPortAx();
            this.axVSPortAx3 = new AxVSPortLib.AxVSPortAx();
            this.axVSPortAx2 = new AxVSPortLib.AxVSPortAx();
            this.axVSPortAx1 = new AxVSPortLib.AxVSPortAx();
            this.notifyIcon2 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(292, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "GpsDataFeedTest";
            this.notifyIcon1.BalloonTipTitle = "Brimeto";
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Brimeto GpsDataFeed";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseMove);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMIEnableLog,
            this.configToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(147, 92);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMIEnableLog
            // 
            this.toolStripMIEnableLog.Name = "toolStripMIEnableLog";
            this.toolStripMIEnableLog.Size = new System.Drawing.Size(146, 22);
            this.toolStripMIEnableLog.Text = "Enable Logging";
            this.toolStripMIEnableLog.Click += new System.EventHandler(this.toolStripMIEnableLog_Click);
            // 
            // configToolStripMenuItem
            // 
            this.configToolStripMenuItem.Name = "configToolStripMenuItem";
            this.configToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.configToolStripMenuItem.Text = "Config";
            this.configToolStripMenuItem.Click += new System.EventHandler(this.configToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.toolStripMenuItem1.Text = "PortInfo";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click_1);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // axVSPortAx5
            // 
            this.axVSPortAx5.Enabled = true;
            this.axVSPortAx5.Location = new System.Drawing.Point(164, 62);
            this.axVSPortAx5.Name = "axVSPortAx5";
            this.axVSPortAx5.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVSPortAx5.OcxState")));
            this.axVSPortAx5.Size = new System.Drawing.Size(32, 32);
            this.axVSPortAx5.TabIndex = 5;
            // 
            // axVSPortAx4
            // 
            this.axVSPortAx4.Enabled = true;
            this.axVSPortAx4.Location = new System.Drawing.Point(126, 62);
            this.axVSPortAx4.Name = "axVSPortAx4";
            this.axVSPortAx4.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVSPortAx4.OcxState")));
            this.axVSPortAx4.Size = new System.Drawing.Size(32, 32);
            this.axVSPortAx4.TabIndex = 4;
            // 
            // axVSPortAx3
            // 
            this.axVSPortAx3.Enabled = true;
            this.axVSPortAx3.Location = new System.Drawing.Point(88, 62);
            this.axVSPortAx3.Name = "axVSPortAx3";
            this.axVSPortAx3.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVSPortAx3.OcxState")));
            this.axVSPortAx3.Size = new System.Drawing.Size(32, 32);
            this.axVSPortAx3.TabIndex = 3;
            // 
            // axVSPortAx2
            // 
            this.axVSPortAx2.Enabled = true;
            this.axVSPortAx2.Location = new System.Drawing.Point(50, 62);
            this.axVSPortAx2.Name = "axVSPortAx2";
            this.axVSPortAx2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVSPortAx2.OcxState")));
            this.axVSPortAx2.Size = new System.Drawing.Size(32, 32);
            this.axVSPortAx2.TabIndex = 2;
            // 
            // axVSPortAx1
            // 
            this.axVSPortAx1.Enabled = true;
            this.axVSPortAx1.Location = new System.Drawing.Point(12, 62);
            this.axVSPortAx1.Name = "axVSPortAx1";
            this.axVSPortAx1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVSPortAx1.OcxState")));
            this.axVSPortAx1.Size = new System.Drawing.Size(32, 32);
            this.axVSPortAx1.TabIndex = 1;
            // 
            // notifyIcon2
            // 
            this.notifyIcon2.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon2.Icon")));
            this.notifyIcon2.Text = "Brimeto GpsDataFeed\r\nNo Cellular Signal";
            this.notifyIcon2.Visible = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.axVSPortAx5);
            this.Controls.Add(this.axVSPortAx4);
            this.Controls.Add(this.axVSPortAx3);
            this.Controls.Add(this.axVSPortAx2);
            this.Controls.Add(this.axVSPortAx1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Brimeto GpsDataFeed";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVSPortAx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private AxVSPortLib.AxVSPortAx axVSPortAx1;
        private AxVSPortLib.AxVSPortAx axVSPortAx2;
        private AxVSPortLib.AxVSPortAx axVSPortAx3;
        private AxVSPortLib.AxVSPortAx axVSPortAx4;
        private AxVSPortLib.AxVSPortAx axVSPortAx5;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem configToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMIEnableLog;
        private System.Windows.Forms.NotifyIcon notifyIcon2;
    }
}
