namespace AODD {
	partial class MainForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.splitContainerMain = new System.Windows.Forms.SplitContainer();
			this.lblTotalTime = new System.Windows.Forms.Label();
			this.btnPause = new System.Windows.Forms.Button();
			this.cbxReadLogFromStart = new System.Windows.Forms.CheckBox();
			this.buttonGlobalReport = new System.Windows.Forms.Button();
			this.btnDetailReport = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.comChars = new System.Windows.Forms.ComboBox();
			this.lblCharSelected = new System.Windows.Forms.Label();
			this.splitContainerVertical = new System.Windows.Forms.SplitContainer();
			this.splitContainerChars = new System.Windows.Forms.SplitContainer();
			this.lblAllChars = new System.Windows.Forms.Label();
			this.lstAllChars = new System.Windows.Forms.ListBox();
			this.treeViewTeam = new System.Windows.Forms.TreeView();
			this.btnRemFromTeam = new System.Windows.Forms.Button();
			this.btnAddToTeam = new System.Windows.Forms.Button();
			this.lblTeam = new System.Windows.Forms.Label();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageGlobal = new System.Windows.Forms.TabPage();
			this.splitContainerGlobal = new System.Windows.Forms.SplitContainer();
			this.panelDiagramGlobal = new System.Windows.Forms.Panel();
			this.listViewGlobal = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNr = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDmgSum = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDmgActMin = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDmgTotalMin = new System.Windows.Forms.ColumnHeader();
			this.columnLastChange = new System.Windows.Forms.ColumnHeader();
			this.tabPageTeam = new System.Windows.Forms.TabPage();
			this.splitContainerTeam = new System.Windows.Forms.SplitContainer();
			this.panelDiagramTeam = new System.Windows.Forms.Panel();
			this.listViewTeam = new System.Windows.Forms.ListView();
			this.columnHeaderNameT = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNrT = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDmgSumT = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDmgActMinT = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDmgTotalMinT = new System.Windows.Forms.ColumnHeader();
			this.columnLastChangeT = new System.Windows.Forms.ColumnHeader();
			this.tabPageDetail = new System.Windows.Forms.TabPage();
			this.richTextBoxDetails = new System.Windows.Forms.RichTextBox();
			this.vScrollBarDetail = new System.Windows.Forms.VScrollBar();
			this.tabPageKills = new System.Windows.Forms.TabPage();
			this.splitContainerKillStatistic = new System.Windows.Forms.SplitContainer();
			this.richTextBoxKills = new System.Windows.Forms.RichTextBox();
			this.listViewKills = new System.Windows.Forms.ListView();
			this.columnHeaderMob = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderKillCount = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderLastKillTime = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFullKillTime = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSpawntime = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderRespawn = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFullSpawntime = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNeedAlert = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStripKillStat = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.skipRespawnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setKillTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPageGotHealth = new System.Windows.Forms.TabPage();
			this.listViewGotHealth = new System.Windows.Forms.ListView();
			this.columnHeaderNameGH = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNrGH = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderHealGH = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPercentGH = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderOverHealGH = new System.Windows.Forms.ColumnHeader();
			this.columnLastChangeGH = new System.Windows.Forms.ColumnHeader();
			this.tabPageIHealed = new System.Windows.Forms.TabPage();
			this.listViewIHealed = new System.Windows.Forms.ListView();
			this.columnHeaderNameIH = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNrIH = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderHealIH = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderLastChangeIH = new System.Windows.Forms.ColumnHeader();
			this.tabPageLoot = new System.Windows.Forms.TabPage();
			this.treeViewLoot = new System.Windows.Forms.TreeView();
			this.tabPageChat = new System.Windows.Forms.TabPage();
			this.splitContainerChat = new System.Windows.Forms.SplitContainer();
			this.listViewChat = new System.Windows.Forms.ListView();
			this.richTextBoxChat = new System.Windows.Forms.RichTextBox();
			this.webBrowserChat = new System.Windows.Forms.WebBrowser();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAddNewChar = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRemoveCurrentChar = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.curTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.splitContainerMain.Panel1.SuspendLayout();
			this.splitContainerMain.Panel2.SuspendLayout();
			this.splitContainerMain.SuspendLayout();
			this.splitContainerVertical.Panel1.SuspendLayout();
			this.splitContainerVertical.Panel2.SuspendLayout();
			this.splitContainerVertical.SuspendLayout();
			this.splitContainerChars.Panel1.SuspendLayout();
			this.splitContainerChars.Panel2.SuspendLayout();
			this.splitContainerChars.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageGlobal.SuspendLayout();
			this.splitContainerGlobal.Panel1.SuspendLayout();
			this.splitContainerGlobal.Panel2.SuspendLayout();
			this.splitContainerGlobal.SuspendLayout();
			this.tabPageTeam.SuspendLayout();
			this.splitContainerTeam.Panel1.SuspendLayout();
			this.splitContainerTeam.Panel2.SuspendLayout();
			this.splitContainerTeam.SuspendLayout();
			this.tabPageDetail.SuspendLayout();
			this.tabPageKills.SuspendLayout();
			this.splitContainerKillStatistic.Panel1.SuspendLayout();
			this.splitContainerKillStatistic.Panel2.SuspendLayout();
			this.splitContainerKillStatistic.SuspendLayout();
			this.contextMenuStripKillStat.SuspendLayout();
			this.tabPageGotHealth.SuspendLayout();
			this.tabPageIHealed.SuspendLayout();
			this.tabPageLoot.SuspendLayout();
			this.tabPageChat.SuspendLayout();
			this.splitContainerChat.Panel1.SuspendLayout();
			this.splitContainerChat.Panel2.SuspendLayout();
			this.splitContainerChat.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainerMain
			// 
			this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerMain.Location = new System.Drawing.Point(0, 24);
			this.splitContainerMain.Name = "splitContainerMain";
			this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainerMain.Panel1.Controls.Add(this.lblTotalTime);
			this.splitContainerMain.Panel1.Controls.Add(this.btnPause);
			this.splitContainerMain.Panel1.Controls.Add(this.cbxReadLogFromStart);
			this.splitContainerMain.Panel1.Controls.Add(this.buttonGlobalReport);
			this.splitContainerMain.Panel1.Controls.Add(this.btnDetailReport);
			this.splitContainerMain.Panel1.Controls.Add(this.btnReset);
			this.splitContainerMain.Panel1.Controls.Add(this.comChars);
			this.splitContainerMain.Panel1.Controls.Add(this.lblCharSelected);
			this.splitContainerMain.Panel2.Controls.Add(this.splitContainerVertical);
			this.splitContainerMain.Size = new System.Drawing.Size(974, 594);
			this.splitContainerMain.SplitterDistance = 25;
			this.splitContainerMain.TabIndex = 1;
			// 
			// lblTotalTime
			// 
			this.lblTotalTime.AutoSize = true;
			this.lblTotalTime.Location = new System.Drawing.Point(490, 6);
			this.lblTotalTime.Name = "lblTotalTime";
			this.lblTotalTime.Size = new System.Drawing.Size(49, 13);
			this.lblTotalTime.TabIndex = 7;
			this.lblTotalTime.Text = "00:00:00";
			// 
			// btnPause
			// 
			this.btnPause.Location = new System.Drawing.Point(409, 1);
			this.btnPause.Name = "btnPause";
			this.btnPause.Size = new System.Drawing.Size(75, 23);
			this.btnPause.TabIndex = 6;
			this.btnPause.Text = "Pause";
			this.btnPause.UseVisualStyleBackColor = true;
			this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
			// 
			// cbxReadLogFromStart
			// 
			this.cbxReadLogFromStart.AutoSize = true;
			this.cbxReadLogFromStart.Location = new System.Drawing.Point(211, 5);
			this.cbxReadLogFromStart.Name = "cbxReadLogFromStart";
			this.cbxReadLogFromStart.Size = new System.Drawing.Size(115, 17);
			this.cbxReadLogFromStart.TabIndex = 5;
			this.cbxReadLogFromStart.Text = "Read log from start";
			this.cbxReadLogFromStart.UseVisualStyleBackColor = true;
			// 
			// buttonGlobalReport
			// 
			this.buttonGlobalReport.Location = new System.Drawing.Point(602, 1);
			this.buttonGlobalReport.Name = "buttonGlobalReport";
			this.buttonGlobalReport.Size = new System.Drawing.Size(99, 23);
			this.buttonGlobalReport.TabIndex = 4;
			this.buttonGlobalReport.Text = "Global Report";
			this.buttonGlobalReport.UseVisualStyleBackColor = true;
			this.buttonGlobalReport.Click += new System.EventHandler(this.buttonGlobalRanking_Click);
			// 
			// btnDetailReport
			// 
			this.btnDetailReport.Location = new System.Drawing.Point(707, 1);
			this.btnDetailReport.Name = "btnDetailReport";
			this.btnDetailReport.Size = new System.Drawing.Size(99, 23);
			this.btnDetailReport.TabIndex = 4;
			this.btnDetailReport.Text = "Detail Report";
			this.btnDetailReport.UseVisualStyleBackColor = true;
			this.btnDetailReport.Click += new System.EventHandler(this.btnDetailReport_Click);
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(328, 1);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 3;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// comChars
			// 
			this.comChars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comChars.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comChars.FormattingEnabled = true;
			this.comChars.Location = new System.Drawing.Point(44, 3);
			this.comChars.Name = "comChars";
			this.comChars.Size = new System.Drawing.Size(161, 21);
			this.comChars.Sorted = true;
			this.comChars.TabIndex = 1;
			this.comChars.SelectedIndexChanged += new System.EventHandler(this.comChars_SelectedIndexChanged);
			// 
			// lblCharSelected
			// 
			this.lblCharSelected.AutoSize = true;
			this.lblCharSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCharSelected.Location = new System.Drawing.Point(3, 6);
			this.lblCharSelected.Name = "lblCharSelected";
			this.lblCharSelected.Size = new System.Drawing.Size(37, 13);
			this.lblCharSelected.TabIndex = 0;
			this.lblCharSelected.Text = "Char:";
			// 
			// splitContainerVertical
			// 
			this.splitContainerVertical.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerVertical.Location = new System.Drawing.Point(0, 0);
			this.splitContainerVertical.Name = "splitContainerVertical";
			this.splitContainerVertical.Panel1.Controls.Add(this.splitContainerChars);
			this.splitContainerVertical.Panel2.Controls.Add(this.tabControl);
			this.splitContainerVertical.Size = new System.Drawing.Size(974, 565);
			this.splitContainerVertical.SplitterDistance = 324;
			this.splitContainerVertical.TabIndex = 0;
			// 
			// splitContainerChars
			// 
			this.splitContainerChars.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerChars.Location = new System.Drawing.Point(0, 0);
			this.splitContainerChars.Name = "splitContainerChars";
			this.splitContainerChars.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainerChars.Panel1.Controls.Add(this.lblAllChars);
			this.splitContainerChars.Panel1.Controls.Add(this.lstAllChars);
			this.splitContainerChars.Panel2.Controls.Add(this.treeViewTeam);
			this.splitContainerChars.Panel2.Controls.Add(this.btnRemFromTeam);
			this.splitContainerChars.Panel2.Controls.Add(this.btnAddToTeam);
			this.splitContainerChars.Panel2.Controls.Add(this.lblTeam);
			this.splitContainerChars.Size = new System.Drawing.Size(324, 565);
			this.splitContainerChars.SplitterDistance = 322;
			this.splitContainerChars.TabIndex = 1;
			// 
			// lblAllChars
			// 
			this.lblAllChars.AutoSize = true;
			this.lblAllChars.Location = new System.Drawing.Point(3, 3);
			this.lblAllChars.Name = "lblAllChars";
			this.lblAllChars.Size = new System.Drawing.Size(98, 13);
			this.lblAllChars.TabIndex = 1;
			this.lblAllChars.Text = "All Damagedealers:";
			// 
			// lstAllChars
			// 
			this.lstAllChars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.lstAllChars.FormattingEnabled = true;
			this.lstAllChars.Location = new System.Drawing.Point(6, 19);
			this.lstAllChars.Name = "lstAllChars";
			this.lstAllChars.Size = new System.Drawing.Size(315, 303);
			this.lstAllChars.Sorted = true;
			this.lstAllChars.TabIndex = 0;
			this.lstAllChars.SelectedIndexChanged += new System.EventHandler(this.lstAllChars_SelectedIndexChanged);
			this.lstAllChars.DoubleClick += new System.EventHandler(this.lstAllChars_DoubleClick);
			this.lstAllChars.Click += new System.EventHandler(this.lstAllChars_Click);
			// 
			// treeViewTeam
			// 
			this.treeViewTeam.AllowDrop = true;
			this.treeViewTeam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.treeViewTeam.Location = new System.Drawing.Point(6, 47);
			this.treeViewTeam.Name = "treeViewTeam";
			this.treeViewTeam.Size = new System.Drawing.Size(315, 167);
			this.treeViewTeam.TabIndex = 3;
			this.treeViewTeam.DragLeave += new System.EventHandler(this.treeViewTeam_DragLeave);
			this.treeViewTeam.DoubleClick += new System.EventHandler(this.treeViewTeam_DoubleClick);
			this.treeViewTeam.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewTeam_DragDrop);
			this.treeViewTeam.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTeam_AfterSelect);
			this.treeViewTeam.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewTeam_DragEnter);
			this.treeViewTeam.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewTeam_ItemDrag);
			this.treeViewTeam.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewTeam_DragOver);
			this.treeViewTeam.Click += new System.EventHandler(this.treeViewTeam_Click);
			// 
			// btnRemFromTeam
			// 
			this.btnRemFromTeam.AutoSize = true;
			this.btnRemFromTeam.Location = new System.Drawing.Point(110, 5);
			this.btnRemFromTeam.Name = "btnRemFromTeam";
			this.btnRemFromTeam.Size = new System.Drawing.Size(110, 23);
			this.btnRemFromTeam.TabIndex = 2;
			this.btnRemFromTeam.Text = "Remove from Team";
			this.btnRemFromTeam.UseVisualStyleBackColor = true;
			this.btnRemFromTeam.Click += new System.EventHandler(this.btnRemFromTeam_Click);
			// 
			// btnAddToTeam
			// 
			this.btnAddToTeam.AutoSize = true;
			this.btnAddToTeam.Location = new System.Drawing.Point(3, 5);
			this.btnAddToTeam.Name = "btnAddToTeam";
			this.btnAddToTeam.Size = new System.Drawing.Size(101, 23);
			this.btnAddToTeam.TabIndex = 1;
			this.btnAddToTeam.Text = "Add to Team";
			this.btnAddToTeam.UseVisualStyleBackColor = true;
			this.btnAddToTeam.Click += new System.EventHandler(this.btnAddToTeam_Click);
			// 
			// lblTeam
			// 
			this.lblTeam.AutoSize = true;
			this.lblTeam.Location = new System.Drawing.Point(3, 31);
			this.lblTeam.Name = "lblTeam";
			this.lblTeam.Size = new System.Drawing.Size(37, 13);
			this.lblTeam.TabIndex = 0;
			this.lblTeam.Text = "Team:";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageGlobal);
			this.tabControl.Controls.Add(this.tabPageTeam);
			this.tabControl.Controls.Add(this.tabPageDetail);
			this.tabControl.Controls.Add(this.tabPageKills);
			this.tabControl.Controls.Add(this.tabPageGotHealth);
			this.tabControl.Controls.Add(this.tabPageIHealed);
			this.tabControl.Controls.Add(this.tabPageLoot);
			this.tabControl.Controls.Add(this.tabPageChat);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(646, 565);
			this.tabControl.TabIndex = 1;
			// 
			// tabPageGlobal
			// 
			this.tabPageGlobal.Controls.Add(this.splitContainerGlobal);
			this.tabPageGlobal.Location = new System.Drawing.Point(4, 22);
			this.tabPageGlobal.Name = "tabPageGlobal";
			this.tabPageGlobal.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageGlobal.Size = new System.Drawing.Size(638, 539);
			this.tabPageGlobal.TabIndex = 0;
			this.tabPageGlobal.Text = "Global Statistic";
			this.tabPageGlobal.UseVisualStyleBackColor = true;
			// 
			// splitContainerGlobal
			// 
			this.splitContainerGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerGlobal.Location = new System.Drawing.Point(3, 3);
			this.splitContainerGlobal.Name = "splitContainerGlobal";
			this.splitContainerGlobal.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainerGlobal.Panel1.Controls.Add(this.panelDiagramGlobal);
			this.splitContainerGlobal.Panel2.Controls.Add(this.listViewGlobal);
			this.splitContainerGlobal.Size = new System.Drawing.Size(632, 533);
			this.splitContainerGlobal.SplitterDistance = 178;
			this.splitContainerGlobal.TabIndex = 2;
			// 
			// panelDiagramGlobal
			// 
			this.panelDiagramGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDiagramGlobal.Location = new System.Drawing.Point(0, 0);
			this.panelDiagramGlobal.Name = "panelDiagramGlobal";
			this.panelDiagramGlobal.Size = new System.Drawing.Size(632, 178);
			this.panelDiagramGlobal.TabIndex = 1;
			this.panelDiagramGlobal.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDiagramGlobal_Paint);
			// 
			// listViewGlobal
			// 
			this.listViewGlobal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderName,
			this.columnHeaderNr,
			this.columnHeaderDmgSum,
			this.columnHeaderDmgActMin,
			this.columnHeaderDmgTotalMin,
			this.columnLastChange});
			this.listViewGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewGlobal.FullRowSelect = true;
			this.listViewGlobal.Location = new System.Drawing.Point(0, 0);
			this.listViewGlobal.MultiSelect = false;
			this.listViewGlobal.Name = "listViewGlobal";
			this.listViewGlobal.Size = new System.Drawing.Size(632, 351);
			this.listViewGlobal.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.listViewGlobal.TabIndex = 0;
			this.listViewGlobal.UseCompatibleStateImageBehavior = false;
			this.listViewGlobal.View = System.Windows.Forms.View.Details;
			this.listViewGlobal.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewGlobal_ColumnClick);
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.DisplayIndex = 1;
			this.columnHeaderName.Text = "Name";
			this.columnHeaderName.Width = 200;
			// 
			// columnHeaderNr
			// 
			this.columnHeaderNr.DisplayIndex = 0;
			this.columnHeaderNr.Text = "#";
			this.columnHeaderNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderNr.Width = 30;
			// 
			// columnHeaderDmgSum
			// 
			this.columnHeaderDmgSum.Text = "Damage Sum";
			this.columnHeaderDmgSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderDmgSum.Width = 120;
			// 
			// columnHeaderDmgActMin
			// 
			this.columnHeaderDmgActMin.Text = "Dmg/min (active)";
			this.columnHeaderDmgActMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderDmgActMin.Width = 120;
			// 
			// columnHeaderDmgTotalMin
			// 
			this.columnHeaderDmgTotalMin.Text = "Dmg/min (total)";
			this.columnHeaderDmgTotalMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderDmgTotalMin.Width = 120;
			// 
			// columnLastChange
			// 
			this.columnLastChange.Text = "last change";
			this.columnLastChange.Width = 0;
			// 
			// tabPageTeam
			// 
			this.tabPageTeam.Controls.Add(this.splitContainerTeam);
			this.tabPageTeam.Location = new System.Drawing.Point(4, 22);
			this.tabPageTeam.Name = "tabPageTeam";
			this.tabPageTeam.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageTeam.Size = new System.Drawing.Size(638, 539);
			this.tabPageTeam.TabIndex = 1;
			this.tabPageTeam.Text = "Team Statistic";
			this.tabPageTeam.UseVisualStyleBackColor = true;
			// 
			// splitContainerTeam
			// 
			this.splitContainerTeam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerTeam.Location = new System.Drawing.Point(3, 3);
			this.splitContainerTeam.Name = "splitContainerTeam";
			this.splitContainerTeam.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainerTeam.Panel1.Controls.Add(this.panelDiagramTeam);
			this.splitContainerTeam.Panel2.Controls.Add(this.listViewTeam);
			this.splitContainerTeam.Size = new System.Drawing.Size(632, 533);
			this.splitContainerTeam.SplitterDistance = 178;
			this.splitContainerTeam.TabIndex = 2;
			// 
			// panelDiagramTeam
			// 
			this.panelDiagramTeam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDiagramTeam.Location = new System.Drawing.Point(0, 0);
			this.panelDiagramTeam.Name = "panelDiagramTeam";
			this.panelDiagramTeam.Size = new System.Drawing.Size(632, 178);
			this.panelDiagramTeam.TabIndex = 0;
			this.panelDiagramTeam.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDiagramTeam_Paint);
			// 
			// listViewTeam
			// 
			this.listViewTeam.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderNameT,
			this.columnHeaderNrT,
			this.columnHeaderDmgSumT,
			this.columnHeaderDmgActMinT,
			this.columnHeaderDmgTotalMinT,
			this.columnLastChangeT});
			this.listViewTeam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewTeam.FullRowSelect = true;
			this.listViewTeam.Location = new System.Drawing.Point(0, 0);
			this.listViewTeam.MultiSelect = false;
			this.listViewTeam.Name = "listViewTeam";
			this.listViewTeam.Size = new System.Drawing.Size(632, 351);
			this.listViewTeam.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.listViewTeam.TabIndex = 1;
			this.listViewTeam.UseCompatibleStateImageBehavior = false;
			this.listViewTeam.View = System.Windows.Forms.View.Details;
			this.listViewTeam.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTeam_ColumnClick);
			// 
			// columnHeaderNameT
			// 
			this.columnHeaderNameT.DisplayIndex = 1;
			this.columnHeaderNameT.Text = "Name";
			this.columnHeaderNameT.Width = 200;
			// 
			// columnHeaderNrT
			// 
			this.columnHeaderNrT.DisplayIndex = 0;
			this.columnHeaderNrT.Text = "#";
			this.columnHeaderNrT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderNrT.Width = 30;
			// 
			// columnHeaderDmgSumT
			// 
			this.columnHeaderDmgSumT.Text = "Damage Sum";
			this.columnHeaderDmgSumT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderDmgSumT.Width = 120;
			// 
			// columnHeaderDmgActMinT
			// 
			this.columnHeaderDmgActMinT.Text = "Dmg/min (active)";
			this.columnHeaderDmgActMinT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderDmgActMinT.Width = 120;
			// 
			// columnHeaderDmgTotalMinT
			// 
			this.columnHeaderDmgTotalMinT.Text = "Dmg/min (total)";
			this.columnHeaderDmgTotalMinT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderDmgTotalMinT.Width = 120;
			// 
			// columnLastChangeT
			// 
			this.columnLastChangeT.Text = "last change";
			this.columnLastChangeT.Width = 0;
			// 
			// tabPageDetail
			// 
			this.tabPageDetail.Controls.Add(this.richTextBoxDetails);
			this.tabPageDetail.Controls.Add(this.vScrollBarDetail);
			this.tabPageDetail.Location = new System.Drawing.Point(4, 22);
			this.tabPageDetail.Name = "tabPageDetail";
			this.tabPageDetail.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDetail.Size = new System.Drawing.Size(638, 539);
			this.tabPageDetail.TabIndex = 2;
			this.tabPageDetail.Text = "Detail Statistic";
			this.tabPageDetail.UseVisualStyleBackColor = true;
			// 
			// richTextBoxDetails
			// 
			this.richTextBoxDetails.BackColor = System.Drawing.SystemColors.Window;
			this.richTextBoxDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxDetails.Location = new System.Drawing.Point(3, 3);
			this.richTextBoxDetails.Name = "richTextBoxDetails";
			this.richTextBoxDetails.ReadOnly = true;
			this.richTextBoxDetails.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Horizontal;
			this.richTextBoxDetails.Size = new System.Drawing.Size(615, 533);
			this.richTextBoxDetails.TabIndex = 0;
			this.richTextBoxDetails.Text = "Please select a character.";
			// 
			// vScrollBarDetail
			// 
			this.vScrollBarDetail.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBarDetail.LargeChange = 1;
			this.vScrollBarDetail.Location = new System.Drawing.Point(618, 3);
			this.vScrollBarDetail.Maximum = 0;
			this.vScrollBarDetail.Name = "vScrollBarDetail";
			this.vScrollBarDetail.Size = new System.Drawing.Size(17, 533);
			this.vScrollBarDetail.TabIndex = 1;
			this.vScrollBarDetail.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarDetail_Scroll);
			// 
			// tabPageKills
			// 
			this.tabPageKills.Controls.Add(this.splitContainerKillStatistic);
			this.tabPageKills.Location = new System.Drawing.Point(4, 22);
			this.tabPageKills.Name = "tabPageKills";
			this.tabPageKills.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageKills.Size = new System.Drawing.Size(638, 539);
			this.tabPageKills.TabIndex = 3;
			this.tabPageKills.Text = "Kill Statistic";
			this.tabPageKills.UseVisualStyleBackColor = true;
			// 
			// splitContainerKillStatistic
			// 
			this.splitContainerKillStatistic.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerKillStatistic.Location = new System.Drawing.Point(3, 3);
			this.splitContainerKillStatistic.Name = "splitContainerKillStatistic";
			this.splitContainerKillStatistic.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainerKillStatistic.Panel1.Controls.Add(this.richTextBoxKills);
			this.splitContainerKillStatistic.Panel2.Controls.Add(this.listViewKills);
			this.splitContainerKillStatistic.Size = new System.Drawing.Size(632, 533);
			this.splitContainerKillStatistic.SplitterDistance = 236;
			this.splitContainerKillStatistic.TabIndex = 1;
			// 
			// richTextBoxKills
			// 
			this.richTextBoxKills.BackColor = System.Drawing.SystemColors.Window;
			this.richTextBoxKills.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxKills.Location = new System.Drawing.Point(0, 0);
			this.richTextBoxKills.Name = "richTextBoxKills";
			this.richTextBoxKills.ReadOnly = true;
			this.richTextBoxKills.Size = new System.Drawing.Size(632, 236);
			this.richTextBoxKills.TabIndex = 0;
			this.richTextBoxKills.Text = "Please select a character.";
			// 
			// listViewKills
			// 
			this.listViewKills.CheckBoxes = true;
			this.listViewKills.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderMob,
			this.columnHeaderKillCount,
			this.columnHeaderLastKillTime,
			this.columnHeaderFullKillTime,
			this.columnHeaderSpawntime,
			this.columnHeaderRespawn,
			this.columnHeaderFullSpawntime,
			this.columnHeaderNeedAlert});
			this.listViewKills.ContextMenuStrip = this.contextMenuStripKillStat;
			this.listViewKills.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewKills.FullRowSelect = true;
			this.listViewKills.GridLines = true;
			this.listViewKills.Location = new System.Drawing.Point(0, 0);
			this.listViewKills.Name = "listViewKills";
			this.listViewKills.Size = new System.Drawing.Size(632, 293);
			this.listViewKills.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewKills.TabIndex = 0;
			this.listViewKills.UseCompatibleStateImageBehavior = false;
			this.listViewKills.View = System.Windows.Forms.View.Details;
			this.listViewKills.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewKills_ItemCheck);
			this.listViewKills.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewKills_ColumnClick);
			// 
			// columnHeaderMob
			// 
			this.columnHeaderMob.Text = "Mob";
			this.columnHeaderMob.Width = 250;
			// 
			// columnHeaderKillCount
			// 
			this.columnHeaderKillCount.Text = "Kill Count";
			// 
			// columnHeaderLastKillTime
			// 
			this.columnHeaderLastKillTime.Text = "Last Kill Time";
			this.columnHeaderLastKillTime.Width = 100;
			// 
			// columnHeaderFullKillTime
			// 
			this.columnHeaderFullKillTime.Text = "";
			this.columnHeaderFullKillTime.Width = 0;
			// 
			// columnHeaderSpawntime
			// 
			this.columnHeaderSpawntime.Text = "Spawntime";
			this.columnHeaderSpawntime.Width = 80;
			// 
			// columnHeaderRespawn
			// 
			this.columnHeaderRespawn.Text = "Respawn";
			this.columnHeaderRespawn.Width = 100;
			// 
			// columnHeaderFullSpawntime
			// 
			this.columnHeaderFullSpawntime.Width = 0;
			// 
			// columnHeaderNeedAlert
			// 
			this.columnHeaderNeedAlert.Text = "Alert";
			this.columnHeaderNeedAlert.Width = 0;
			// 
			// contextMenuStripKillStat
			// 
			this.contextMenuStripKillStat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.skipRespawnToolStripMenuItem,
			this.setKillTimeToolStripMenuItem,
			this.newEntryToolStripMenuItem,
			this.deleteEntryToolStripMenuItem});
			this.contextMenuStripKillStat.Name = "contextMenuStripKillStat";
			this.contextMenuStripKillStat.Size = new System.Drawing.Size(144, 92);
			// 
			// skipRespawnToolStripMenuItem
			// 
			this.skipRespawnToolStripMenuItem.Name = "skipRespawnToolStripMenuItem";
			this.skipRespawnToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.skipRespawnToolStripMenuItem.Text = "Skip respawn";
			this.skipRespawnToolStripMenuItem.Click += new System.EventHandler(this.skipRespawnToolStripMenuItem_Click);
			// 
			// setKillTimeToolStripMenuItem
			// 
			this.setKillTimeToolStripMenuItem.Name = "setKillTimeToolStripMenuItem";
			this.setKillTimeToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.setKillTimeToolStripMenuItem.Text = "Set kill time";
			this.setKillTimeToolStripMenuItem.Click += new System.EventHandler(this.setKillTimeToolStripMenuItem_Click);
			// 
			// newEntryToolStripMenuItem
			// 
			this.newEntryToolStripMenuItem.Name = "newEntryToolStripMenuItem";
			this.newEntryToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.newEntryToolStripMenuItem.Text = "New entry";
			this.newEntryToolStripMenuItem.Click += new System.EventHandler(this.newEntryToolStripMenuItem_Click);
			// 
			// deleteEntryToolStripMenuItem
			// 
			this.deleteEntryToolStripMenuItem.Name = "deleteEntryToolStripMenuItem";
			this.deleteEntryToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.deleteEntryToolStripMenuItem.Text = "Delete entry";
			this.deleteEntryToolStripMenuItem.Click += new System.EventHandler(this.deleteEntryToolStripMenuItem_Click);
			// 
			// tabPageGotHealth
			// 
			this.tabPageGotHealth.Controls.Add(this.listViewGotHealth);
			this.tabPageGotHealth.Location = new System.Drawing.Point(4, 22);
			this.tabPageGotHealth.Name = "tabPageGotHealth";
			this.tabPageGotHealth.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageGotHealth.Size = new System.Drawing.Size(638, 539);
			this.tabPageGotHealth.TabIndex = 5;
			this.tabPageGotHealth.Text = "Me Got Health";
			this.tabPageGotHealth.UseVisualStyleBackColor = true;
			// 
			// listViewGotHealth
			// 
			this.listViewGotHealth.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderNameGH,
			this.columnHeaderNrGH,
			this.columnHeaderHealGH,
			this.columnHeaderPercentGH,
			this.columnHeaderOverHealGH,
			this.columnLastChangeGH});
			this.listViewGotHealth.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewGotHealth.Location = new System.Drawing.Point(3, 3);
			this.listViewGotHealth.Name = "listViewGotHealth";
			this.listViewGotHealth.Size = new System.Drawing.Size(632, 533);
			this.listViewGotHealth.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.listViewGotHealth.TabIndex = 0;
			this.listViewGotHealth.UseCompatibleStateImageBehavior = false;
			this.listViewGotHealth.View = System.Windows.Forms.View.Details;
			this.listViewGotHealth.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewGotHealth_ColumnClick);
			// 
			// columnHeaderNameGH
			// 
			this.columnHeaderNameGH.DisplayIndex = 1;
			this.columnHeaderNameGH.Text = "Name";
			this.columnHeaderNameGH.Width = 200;
			// 
			// columnHeaderNrGH
			// 
			this.columnHeaderNrGH.DisplayIndex = 0;
			this.columnHeaderNrGH.Text = "#";
			this.columnHeaderNrGH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderNrGH.Width = 30;
			// 
			// columnHeaderHealGH
			// 
			this.columnHeaderHealGH.Text = "Healed for";
			this.columnHeaderHealGH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderHealGH.Width = 80;
			// 
			// columnHeaderPercentGH
			// 
			this.columnHeaderPercentGH.Text = "% of Total";
			this.columnHeaderPercentGH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderPercentGH.Width = 80;
			// 
			// columnHeaderOverHealGH
			// 
			this.columnHeaderOverHealGH.Text = "% Overheal";
			this.columnHeaderOverHealGH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderOverHealGH.Width = 80;
			// 
			// columnLastChangeGH
			// 
			this.columnLastChangeGH.Text = "last change";
			this.columnLastChangeGH.Width = 0;
			// 
			// tabPageIHealed
			// 
			this.tabPageIHealed.Controls.Add(this.listViewIHealed);
			this.tabPageIHealed.Location = new System.Drawing.Point(4, 22);
			this.tabPageIHealed.Name = "tabPageIHealed";
			this.tabPageIHealed.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageIHealed.Size = new System.Drawing.Size(638, 539);
			this.tabPageIHealed.TabIndex = 6;
			this.tabPageIHealed.Text = "I Healed";
			this.tabPageIHealed.UseVisualStyleBackColor = true;
			// 
			// listViewIHealed
			// 
			this.listViewIHealed.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderNameIH,
			this.columnHeaderNrIH,
			this.columnHeaderHealIH,
			this.columnHeaderLastChangeIH});
			this.listViewIHealed.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewIHealed.Location = new System.Drawing.Point(3, 3);
			this.listViewIHealed.Name = "listViewIHealed";
			this.listViewIHealed.Size = new System.Drawing.Size(632, 533);
			this.listViewIHealed.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.listViewIHealed.TabIndex = 1;
			this.listViewIHealed.UseCompatibleStateImageBehavior = false;
			this.listViewIHealed.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderNameIH
			// 
			this.columnHeaderNameIH.DisplayIndex = 1;
			this.columnHeaderNameIH.Text = "Name";
			this.columnHeaderNameIH.Width = 200;
			// 
			// columnHeaderNrIH
			// 
			this.columnHeaderNrIH.DisplayIndex = 0;
			this.columnHeaderNrIH.Text = "#";
			this.columnHeaderNrIH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderNrIH.Width = 30;
			// 
			// columnHeaderHealIH
			// 
			this.columnHeaderHealIH.Text = "Healed for";
			this.columnHeaderHealIH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderHealIH.Width = 80;
			// 
			// columnHeaderLastChangeIH
			// 
			this.columnHeaderLastChangeIH.Text = "last change";
			this.columnHeaderLastChangeIH.Width = 0;
			// 
			// tabPageLoot
			// 
			this.tabPageLoot.Controls.Add(this.treeViewLoot);
			this.tabPageLoot.Location = new System.Drawing.Point(4, 22);
			this.tabPageLoot.Name = "tabPageLoot";
			this.tabPageLoot.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageLoot.Size = new System.Drawing.Size(638, 539);
			this.tabPageLoot.TabIndex = 7;
			this.tabPageLoot.Text = "Loot";
			this.tabPageLoot.UseVisualStyleBackColor = true;
			// 
			// treeViewLoot
			// 
			this.treeViewLoot.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewLoot.Location = new System.Drawing.Point(3, 3);
			this.treeViewLoot.Name = "treeViewLoot";
			this.treeViewLoot.Size = new System.Drawing.Size(632, 533);
			this.treeViewLoot.TabIndex = 0;
			this.treeViewLoot.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewLoot_NodeMouseDoubleClick);
			// 
			// tabPageChat
			// 
			this.tabPageChat.Controls.Add(this.splitContainerChat);
			this.tabPageChat.Location = new System.Drawing.Point(4, 22);
			this.tabPageChat.Name = "tabPageChat";
			this.tabPageChat.Size = new System.Drawing.Size(638, 539);
			this.tabPageChat.TabIndex = 8;
			this.tabPageChat.Text = "Chat";
			this.tabPageChat.UseVisualStyleBackColor = true;
			// 
			// splitContainerChat
			// 
			this.splitContainerChat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerChat.Location = new System.Drawing.Point(0, 0);
			this.splitContainerChat.Name = "splitContainerChat";
			this.splitContainerChat.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainerChat.Panel1.Controls.Add(this.listViewChat);
			this.splitContainerChat.Panel2.Controls.Add(this.richTextBoxChat);
			this.splitContainerChat.Panel2.Controls.Add(this.webBrowserChat);
			this.splitContainerChat.Size = new System.Drawing.Size(638, 539);
			this.splitContainerChat.SplitterDistance = 109;
			this.splitContainerChat.TabIndex = 5;
			// 
			// listViewChat
			// 
			this.listViewChat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewChat.Location = new System.Drawing.Point(0, 0);
			this.listViewChat.MultiSelect = false;
			this.listViewChat.Name = "listViewChat";
			this.listViewChat.Size = new System.Drawing.Size(638, 109);
			this.listViewChat.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewChat.TabIndex = 3;
			this.listViewChat.UseCompatibleStateImageBehavior = false;
			this.listViewChat.View = System.Windows.Forms.View.List;
			this.listViewChat.SelectedIndexChanged += new System.EventHandler(this.listViewChat_SelectedIndexChanged);
			// 
			// richTextBoxChat
			// 
			this.richTextBoxChat.BackColor = System.Drawing.Color.White;
			this.richTextBoxChat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxChat.Location = new System.Drawing.Point(0, 0);
			this.richTextBoxChat.Name = "richTextBoxChat";
			this.richTextBoxChat.ReadOnly = true;
			this.richTextBoxChat.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.richTextBoxChat.Size = new System.Drawing.Size(638, 426);
			this.richTextBoxChat.TabIndex = 4;
			this.richTextBoxChat.Text = "";
			// 
			// webBrowserChat
			// 
			this.webBrowserChat.AllowWebBrowserDrop = false;
			this.webBrowserChat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserChat.Location = new System.Drawing.Point(0, 0);
			this.webBrowserChat.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserChat.Name = "webBrowserChat";
			this.webBrowserChat.Size = new System.Drawing.Size(638, 426);
			this.webBrowserChat.TabIndex = 2;
			this.webBrowserChat.Visible = false;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.helpToolStripMenuItem,
			this.curTimeToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(974, 24);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemAddNewChar,
			this.toolStripMenuItemRemoveCurrentChar,
			this.toolStripSeparator1,
			this.toolStripMenuItemSettings,
			this.toolStripSeparator2,
			this.toolStripMenuItemExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// toolStripMenuItemAddNewChar
			// 
			this.toolStripMenuItemAddNewChar.Name = "toolStripMenuItemAddNewChar";
			this.toolStripMenuItemAddNewChar.Size = new System.Drawing.Size(184, 22);
			this.toolStripMenuItemAddNewChar.Text = "Add new char";
			this.toolStripMenuItemAddNewChar.Click += new System.EventHandler(this.toolStripMenuItemAddNewChar_Click);
			// 
			// toolStripMenuItemRemoveCurrentChar
			// 
			this.toolStripMenuItemRemoveCurrentChar.Name = "toolStripMenuItemRemoveCurrentChar";
			this.toolStripMenuItemRemoveCurrentChar.Size = new System.Drawing.Size(184, 22);
			this.toolStripMenuItemRemoveCurrentChar.Text = "Remove current char";
			this.toolStripMenuItemRemoveCurrentChar.Click += new System.EventHandler(this.toolStripMenuItemRemoveCurrentChar_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
			// 
			// toolStripMenuItemSettings
			// 
			this.toolStripMenuItemSettings.Name = "toolStripMenuItemSettings";
			this.toolStripMenuItemSettings.Size = new System.Drawing.Size(184, 22);
			this.toolStripMenuItemSettings.Text = "Settings";
			this.toolStripMenuItemSettings.Click += new System.EventHandler(this.toolStripMenuItemSettings_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
			// 
			// toolStripMenuItemExit
			// 
			this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
			this.toolStripMenuItemExit.Size = new System.Drawing.Size(184, 22);
			this.toolStripMenuItemExit.Text = "Exit";
			this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "Help";
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
			// 
			// curTimeToolStripMenuItem
			// 
			this.curTimeToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.curTimeToolStripMenuItem.Name = "curTimeToolStripMenuItem";
			this.curTimeToolStripMenuItem.Size = new System.Drawing.Size(89, 20);
			this.curTimeToolStripMenuItem.Text = "Current time:";
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.statusLabel});
			this.statusStrip1.Location = new System.Drawing.Point(0, 618);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(974, 22);
			this.statusStrip1.TabIndex = 3;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// statusLabel
			// 
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(42, 17);
			this.statusLabel.Text = "Ready.";
			// 
			// columnHeader1
			// 
			this.columnHeader1.DisplayIndex = 1;
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 200;
			// 
			// columnHeader2
			// 
			this.columnHeader2.DisplayIndex = 0;
			this.columnHeader2.Text = "#";
			this.columnHeader2.Width = 30;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Damage Sum";
			this.columnHeader3.Width = 150;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Damage per Minute";
			this.columnHeader4.Width = 150;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(974, 640);
			this.Controls.Add(this.splitContainerMain);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.statusStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.Move += new System.EventHandler(this.MainForm_Move);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.splitContainerMain.Panel1.ResumeLayout(false);
			this.splitContainerMain.Panel1.PerformLayout();
			this.splitContainerMain.Panel2.ResumeLayout(false);
			this.splitContainerMain.ResumeLayout(false);
			this.splitContainerVertical.Panel1.ResumeLayout(false);
			this.splitContainerVertical.Panel2.ResumeLayout(false);
			this.splitContainerVertical.ResumeLayout(false);
			this.splitContainerChars.Panel1.ResumeLayout(false);
			this.splitContainerChars.Panel1.PerformLayout();
			this.splitContainerChars.Panel2.ResumeLayout(false);
			this.splitContainerChars.Panel2.PerformLayout();
			this.splitContainerChars.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageGlobal.ResumeLayout(false);
			this.splitContainerGlobal.Panel1.ResumeLayout(false);
			this.splitContainerGlobal.Panel2.ResumeLayout(false);
			this.splitContainerGlobal.ResumeLayout(false);
			this.tabPageTeam.ResumeLayout(false);
			this.splitContainerTeam.Panel1.ResumeLayout(false);
			this.splitContainerTeam.Panel2.ResumeLayout(false);
			this.splitContainerTeam.ResumeLayout(false);
			this.tabPageDetail.ResumeLayout(false);
			this.tabPageKills.ResumeLayout(false);
			this.splitContainerKillStatistic.Panel1.ResumeLayout(false);
			this.splitContainerKillStatistic.Panel2.ResumeLayout(false);
			this.splitContainerKillStatistic.ResumeLayout(false);
			this.contextMenuStripKillStat.ResumeLayout(false);
			this.tabPageGotHealth.ResumeLayout(false);
			this.tabPageIHealed.ResumeLayout(false);
			this.tabPageLoot.ResumeLayout(false);
			this.tabPageChat.ResumeLayout(false);
			this.splitContainerChat.Panel1.ResumeLayout(false);
			this.splitContainerChat.Panel2.ResumeLayout(false);
			this.splitContainerChat.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.SplitContainer splitContainerMain;
		private System.Windows.Forms.Label lblCharSelected;
		private System.Windows.Forms.ComboBox comChars;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
		private System.Windows.Forms.SplitContainer splitContainerVertical;
		private System.Windows.Forms.ListBox lstAllChars;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel statusLabel;
		private System.Windows.Forms.RichTextBox richTextBoxDetails;
		private System.Windows.Forms.Button btnDetailReport;
		private System.Windows.Forms.CheckBox cbxReadLogFromStart;
		private System.Windows.Forms.SplitContainer splitContainerChars;
		private System.Windows.Forms.Label lblAllChars;
		private System.Windows.Forms.Button btnRemFromTeam;
		private System.Windows.Forms.Button btnAddToTeam;
		private System.Windows.Forms.Label lblTeam;
		private System.Windows.Forms.TreeView treeViewTeam;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageGlobal;
		private System.Windows.Forms.TabPage tabPageTeam;
		private System.Windows.Forms.TabPage tabPageDetail;
		private System.Windows.Forms.ListView listViewGlobal;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderDmgSum;
		private System.Windows.Forms.ColumnHeader columnHeaderDmgActMin;
		private System.Windows.Forms.ColumnHeader columnHeaderNr;
		private System.Windows.Forms.ListView listViewTeam;
		private System.Windows.Forms.ColumnHeader columnHeaderNameT;
		private System.Windows.Forms.ColumnHeader columnHeaderNrT;
		private System.Windows.Forms.ColumnHeader columnHeaderDmgSumT;
		private System.Windows.Forms.ColumnHeader columnHeaderDmgActMinT;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button buttonGlobalReport;
		private System.Windows.Forms.ColumnHeader columnHeaderDmgTotalMin;
		private System.Windows.Forms.ColumnHeader columnHeaderDmgTotalMinT;
		private System.Windows.Forms.TabPage tabPageKills;
		private System.Windows.Forms.RichTextBox richTextBoxKills;
		private System.Windows.Forms.Button btnPause;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddNewChar;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveCurrentChar;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSettings;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.Panel panelDiagramGlobal;
		private System.Windows.Forms.SplitContainer splitContainerGlobal;
		private System.Windows.Forms.SplitContainer splitContainerTeam;
		private System.Windows.Forms.Panel panelDiagramTeam;
		private System.Windows.Forms.Label lblTotalTime;
		private System.Windows.Forms.VScrollBar vScrollBarDetail;
		private System.Windows.Forms.TabPage tabPageGotHealth;
		private System.Windows.Forms.ListView listViewGotHealth;
		private System.Windows.Forms.ColumnHeader columnHeaderNameGH;
		private System.Windows.Forms.TabPage tabPageIHealed;
		private System.Windows.Forms.ColumnHeader columnHeaderHealGH;
		private System.Windows.Forms.ColumnHeader columnHeaderPercentGH;
		private System.Windows.Forms.ColumnHeader columnHeaderOverHealGH;
		private System.Windows.Forms.ColumnHeader columnHeaderNrGH;
		private System.Windows.Forms.ListView listViewIHealed;
		private System.Windows.Forms.ColumnHeader columnHeaderNameIH;
		private System.Windows.Forms.ColumnHeader columnHeaderNrIH;
		private System.Windows.Forms.ColumnHeader columnHeaderHealIH;
		private System.Windows.Forms.TabPage tabPageLoot;
		private System.Windows.Forms.TreeView treeViewLoot;
		private System.Windows.Forms.ToolStripMenuItem curTimeToolStripMenuItem;
		private System.Windows.Forms.TabPage tabPageChat;
		private System.Windows.Forms.SplitContainer splitContainerKillStatistic;
		private System.Windows.Forms.ListView listViewKills;
		private System.Windows.Forms.ColumnHeader columnHeaderMob;
		private System.Windows.Forms.ColumnHeader columnHeaderKillCount;
		private System.Windows.Forms.ColumnHeader columnHeaderLastKillTime;
		private System.Windows.Forms.ColumnHeader columnHeaderFullKillTime;
		private System.Windows.Forms.ColumnHeader columnHeaderSpawntime;
		private System.Windows.Forms.ColumnHeader columnHeaderRespawn;
		private System.Windows.Forms.ColumnHeader columnHeaderFullSpawntime;
		private System.Windows.Forms.ColumnHeader columnHeaderNeedAlert;
		private System.Windows.Forms.ColumnHeader columnLastChange;
		private System.Windows.Forms.ColumnHeader columnLastChangeT;
		private System.Windows.Forms.ColumnHeader columnLastChangeGH;
		private System.Windows.Forms.ColumnHeader columnHeaderLastChangeIH;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripKillStat;
		private System.Windows.Forms.ToolStripMenuItem setKillTimeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem skipRespawnToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newEntryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteEntryToolStripMenuItem;
		private System.Windows.Forms.WebBrowser webBrowserChat;
		private System.Windows.Forms.ListView listViewChat;
		private System.Windows.Forms.RichTextBox richTextBoxChat;
		private System.Windows.Forms.SplitContainer splitContainerChat;
	}
}
