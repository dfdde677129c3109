namespace Shell.NET.Core.Forms
{
	partial class ScannerAppBaseForm
	{
		// ================================================================
		//    IDE generated Code
		// ================================================================
		private void InitializeComponent()
		{
			this.m_tabHeader = new LR.Windows.Forms.EnhTabControl();
			this.m_tabMain = new LR.Windows.Forms.EnhTabPage();
			this.m_listResults = new LR.Windows.Forms.ResultList();
			this.m_pnlMainFooter = new System.Windows.Forms.Panel();
			this.m_panelStatus = new System.Windows.Forms.Panel();
			this.m_lblCurrentFile = new System.Windows.Forms.Label();
			this.m_pnlVisualStatus = new System.Windows.Forms.Panel();
			this.m_timer = new LR.Windows.Forms.Specialized.ProcessingStatus();
			this.m_pnlStartStop = new System.Windows.Forms.Panel();
			this.m_btnSearch = new LR.Windows.Forms.Specialized.ActionButton();
			this.m_btnStop = new LR.Windows.Forms.Specialized.StopButton();
			this.m_tabOptions = new LR.Windows.Forms.EnhTabPage();
			this.m_pnlOptionsFooter = new System.Windows.Forms.Panel();
			this.m_selnCulture = new LR.Windows.Forms.Specialized.IntlEFI();
			this.m_tabHeader.SuspendLayout();
			this.m_tabMain.SuspendLayout();
			this.m_pnlMainFooter.SuspendLayout();
			this.m_panelStatus.SuspendLayout();
			this.m_pnlVisualStatus.SuspendLayout();
			this.m_pnlStartStop.SuspendLayout();
			this.m_tabOptions.SuspendLayout();
			this.m_pnlOptionsFooter.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tabHeader
			// 
			this.m_tabHeader.Controls.Add(this.m_tabMain);
			this.m_tabHeader.Controls.Add(this.m_tabOptions);
			this.m_tabHeader.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabHeader.Location = new System.Drawing.Point(0, 0);
			this.m_tabHeader.Name = "m_tabHeader";
			this.m_tabHeader.SelectedIndex = 0;
			this.m_tabHeader.Size = new System.Drawing.Size(632, 413);
			this.m_tabHeader.TabIndex = 0;
			this.m_tabHeader.DoubleClick += new System.EventHandler(this.m_tabHeader_DoubleClick);
			this.m_tabHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_tabHeader_MouseUp);
			// 
			// m_tabMain
			// 
			this.m_tabMain.Controls.Add(this.m_listResults);
			this.m_tabMain.Controls.Add(this.m_pnlMainFooter);
			this.m_tabMain.Location = new System.Drawing.Point(4, 24);
			this.m_tabMain.Name = "m_tabMain";
			this.m_tabMain.Size = new System.Drawing.Size(624, 385);
			this.m_tabMain.TabIndex = 0;
			this.m_tabMain.Text = "Main";
			// 
			// m_listResults
			// 
			this.m_listResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listResults.FullRowSelect = true;
			this.m_listResults.Location = new System.Drawing.Point(0, 0);
			this.m_listResults.Name = "m_listResults";
			this.m_listResults.Size = new System.Drawing.Size(624, 329);
			this.m_listResults.TabIndex = 0;
			this.m_listResults.View = System.Windows.Forms.View.Details;
			// 
			// m_pnlMainFooter
			// 
			this.m_pnlMainFooter.Controls.Add(this.m_panelStatus);
			this.m_pnlMainFooter.Controls.Add(this.m_pnlStartStop);
			this.m_pnlMainFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlMainFooter.Location = new System.Drawing.Point(0, 329);
			this.m_pnlMainFooter.Name = "m_pnlMainFooter";
			this.m_pnlMainFooter.Size = new System.Drawing.Size(624, 56);
			this.m_pnlMainFooter.TabIndex = 1;
			// 
			// m_panelStatus
			// 
			this.m_panelStatus.Controls.Add(this.m_lblCurrentFile);
			this.m_panelStatus.Controls.Add(this.m_pnlVisualStatus);
			this.m_panelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelStatus.Location = new System.Drawing.Point(0, 0);
			this.m_panelStatus.Name = "m_panelStatus";
			this.m_panelStatus.Size = new System.Drawing.Size(504, 56);
			this.m_panelStatus.TabIndex = 0;
			// 
			// m_lblCurrentFile
			// 
			this.m_lblCurrentFile.AutoEllipsis = true;
			this.m_lblCurrentFile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblCurrentFile.Location = new System.Drawing.Point(0, 0);
			this.m_lblCurrentFile.Name = "m_lblCurrentFile";
			this.m_lblCurrentFile.Size = new System.Drawing.Size(504, 32);
			this.m_lblCurrentFile.TabIndex = 0;
			this.m_lblCurrentFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblCurrentFile.UseMnemonic = false;
			// 
			// m_pnlVisualStatus
			// 
			this.m_pnlVisualStatus.Controls.Add(this.m_timer);
			this.m_pnlVisualStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlVisualStatus.Location = new System.Drawing.Point(0, 32);
			this.m_pnlVisualStatus.Name = "m_pnlVisualStatus";
			this.m_pnlVisualStatus.Size = new System.Drawing.Size(504, 24);
			this.m_pnlVisualStatus.TabIndex = 1;
			// 
			// m_timer
			// 
			this.m_timer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_timer.Location = new System.Drawing.Point(0, 0);
			this.m_timer.Name = "m_timer";
			this.m_timer.Size = new System.Drawing.Size(504, 24);
			this.m_timer.TabIndex = 0;
			this.m_timer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_pnlStartStop
			// 
			this.m_pnlStartStop.Controls.Add(this.m_btnSearch);
			this.m_pnlStartStop.Controls.Add(this.m_btnStop);
			this.m_pnlStartStop.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_pnlStartStop.Location = new System.Drawing.Point(504, 0);
			this.m_pnlStartStop.Name = "m_pnlStartStop";
			this.m_pnlStartStop.Size = new System.Drawing.Size(120, 56);
			this.m_pnlStartStop.TabIndex = 1;
			// 
			// m_btnSearch
			// 
			this.m_btnSearch.Location = new System.Drawing.Point(8, 10);
			this.m_btnSearch.Name = "m_btnSearch";
			this.m_btnSearch.Size = new System.Drawing.Size(105, 37);
			this.m_btnSearch.TabIndex = 0;
			this.m_btnSearch.Text = "Search";
			this.m_btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// m_btnStop
			// 
			this.m_btnStop.Location = new System.Drawing.Point(8, 10);
			this.m_btnStop.Name = "m_btnStop";
			this.m_btnStop.Size = new System.Drawing.Size(105, 37);
			this.m_btnStop.TabIndex = 1;
			this.m_btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// m_tabOptions
			// 
			this.m_tabOptions.Controls.Add(this.m_pnlOptionsFooter);
			this.m_tabOptions.Location = new System.Drawing.Point(4, 24);
			this.m_tabOptions.Name = "m_tabOptions";
			this.m_tabOptions.Size = new System.Drawing.Size(624, 385);
			this.m_tabOptions.TabIndex = 1;
			this.m_tabOptions.Text = "Options";
			// 
			// m_pnlOptionsFooter
			// 
			this.m_pnlOptionsFooter.Controls.Add(this.m_selnCulture);
			this.m_pnlOptionsFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlOptionsFooter.Location = new System.Drawing.Point(0, 345);
			this.m_pnlOptionsFooter.Name = "m_pnlOptionsFooter";
			this.m_pnlOptionsFooter.Size = new System.Drawing.Size(624, 40);
			this.m_pnlOptionsFooter.TabIndex = 0;
			// 
			// m_selnCulture
			// 
			this.m_selnCulture.Location = new System.Drawing.Point(8, 8);
			this.m_selnCulture.Name = "m_selnCulture";
			this.m_selnCulture.Size = new System.Drawing.Size(200, 24);
			this.m_selnCulture.TabIndex = 0;
			// 
			// ScannerAppBaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(632, 413);
			this.Controls.Add(this.m_tabHeader);
			this.Name = "ScannerAppBaseForm";
			this.Text = "ScannerAppBaseForm";
			this.m_tabHeader.ResumeLayout(false);
			this.m_tabMain.ResumeLayout(false);
			this.m_pnlMainFooter.ResumeLayout(false);
			this.m_panelStatus.ResumeLayout(false);
			this.m_pnlVisualStatus.ResumeLayout(false);
			this.m_pnlStartStop.ResumeLayout(false);
			this.m_tabOptions.ResumeLayout(false);
			this.m_pnlOptionsFooter.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
