namespace MicapsModeSection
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cbForecast = new System.Windows.Forms.ComboBox();
            this.btnReload = new System.Windows.Forms.Button();
            this.cbSubModeList = new System.Windows.Forms.ComboBox();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerSt = new System.Windows.Forms.DateTimePicker();
            this.cbTimeInterval = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.cbModeType = new System.Windows.Forms.ComboBox();
            this.btnDrawMode = new System.Windows.Forms.Button();
            this.toolBarItemTip = new System.Windows.Forms.ToolTip(this.components);
            this.cbLevelList = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRvsTimeX = new System.Windows.Forms.Button();
            this.btnAdvConfig = new System.Windows.Forms.Button();
            this.btnScreenShot = new System.Windows.Forms.Button();
            this.cbElementList = new System.Windows.Forms.ComboBox();
            this.bwModeSection = new System.ComponentModel.BackgroundWorker();
            this.bwTryingStartTimer = new System.Windows.Forms.Timer(this.components);
            this.bwTryingCancelTimer = new System.Windows.Forms.Timer(this.components);
            this.updateLoadingTimer = new System.Windows.Forms.Timer(this.components);
            this.LoadingDataPanel = new System.Windows.Forms.Panel();
            this.loadingStatusLabel = new System.Windows.Forms.Label();
            this.loadingLabel = new System.Windows.Forms.Label();
            this.LoadingCancelBtn = new System.Windows.Forms.Button();
            this.loadingProgressBar = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_itemCtrlMgr = new NCharts.ItemCtrlMgr();
            this.panelLine = new System.Windows.Forms.Panel();
            this.txtEndptlat = new System.Windows.Forms.TextBox();
            this.txtStartptlat = new System.Windows.Forms.TextBox();
            this.butLine = new System.Windows.Forms.Button();
            this.txtEndptlon = new System.Windows.Forms.TextBox();
            this.txtStartptlon = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelPoint = new System.Windows.Forms.Panel();
            this.txtLatitudePoint = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.butPoint = new System.Windows.Forms.Button();
            this.txtLongitudePoint = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panelSpaceVertical = new System.Windows.Forms.Panel();
            this.txtSVEndptlat = new System.Windows.Forms.TextBox();
            this.txtSVStartptlat = new System.Windows.Forms.TextBox();
            this.butSpaceVertical = new System.Windows.Forms.Button();
            this.txtSVEndptlon = new System.Windows.Forms.TextBox();
            this.txtSVStartptlon = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.LoadingDataPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelLine.SuspendLayout();
            this.panelPoint.SuspendLayout();
            this.panelSpaceVertical.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbForecast
            // 
            this.cbForecast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbForecast.FormattingEnabled = true;
            this.cbForecast.Location = new System.Drawing.Point(341, 35);
            this.cbForecast.Name = "cbForecast";
            this.cbForecast.Size = new System.Drawing.Size(75, 20);
            this.cbForecast.TabIndex = 13;
            this.toolBarItemTip.SetToolTip(this.cbForecast, "预报时间");
            this.cbForecast.SelectedIndexChanged += new System.EventHandler(this.cbForecast_SelectedIndexChanged);
            // 
            // btnReload
            // 
            this.btnReload.Image = ((System.Drawing.Image)(resources.GetObject("btnReload.Image")));
            this.btnReload.Location = new System.Drawing.Point(424, 31);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(28, 28);
            this.btnReload.TabIndex = 14;
            this.toolBarItemTip.SetToolTip(this.btnReload, "重新加载数据");
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.OnBtnReloadData);
            // 
            // cbSubModeList
            // 
            this.cbSubModeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubModeList.DropDownWidth = 120;
            this.cbSubModeList.FormattingEnabled = true;
            this.cbSubModeList.Location = new System.Drawing.Point(119, 6);
            this.cbSubModeList.Name = "cbSubModeList";
            this.cbSubModeList.Size = new System.Drawing.Size(84, 20);
            this.cbSubModeList.TabIndex = 9;
            this.toolBarItemTip.SetToolTip(this.cbSubModeList, "子模式");
            this.cbSubModeList.SelectedIndexChanged += new System.EventHandler(this.cbSubModeList_SelectedIndexChanged);
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "yyyy-MM-dd HH:00";
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(143, 35);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.ShowUpDown = true;
            this.dateTimePickerEnd.Size = new System.Drawing.Size(122, 21);
            this.dateTimePickerEnd.TabIndex = 11;
            this.toolBarItemTip.SetToolTip(this.dateTimePickerEnd, "结束时间");
            this.dateTimePickerEnd.ValueChanged += new System.EventHandler(this.dateTimePickerEnd_ValueChanged);
            // 
            // dateTimePickerSt
            // 
            this.dateTimePickerSt.CustomFormat = "yyyy-MM-dd HH:00";
            this.dateTimePickerSt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerSt.Location = new System.Drawing.Point(10, 35);
            this.dateTimePickerSt.Name = "dateTimePickerSt";
            this.dateTimePickerSt.ShowUpDown = true;
            this.dateTimePickerSt.Size = new System.Drawing.Size(122, 21);
            this.dateTimePickerSt.TabIndex = 10;
            this.toolBarItemTip.SetToolTip(this.dateTimePickerSt, "开始时间");
            this.dateTimePickerSt.ValueChanged += new System.EventHandler(this.dateTimePickerSt_ValueChanged);
            // 
            // cbTimeInterval
            // 
            this.cbTimeInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimeInterval.FormattingEnabled = true;
            this.cbTimeInterval.Items.AddRange(new object[] {
            "3 小时",
            "6 小时",
            "12小时",
            "24小时"});
            this.cbTimeInterval.Location = new System.Drawing.Point(271, 35);
            this.cbTimeInterval.Name = "cbTimeInterval";
            this.cbTimeInterval.Size = new System.Drawing.Size(64, 20);
            this.cbTimeInterval.TabIndex = 12;
            this.toolBarItemTip.SetToolTip(this.cbTimeInterval, "时间间隔");
            this.cbTimeInterval.SelectedIndexChanged += new System.EventHandler(this.cbTimeInterval_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(133, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "-";
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(770, 62);
            this.toolStrip.TabIndex = 8;
            // 
            // cbModeType
            // 
            this.cbModeType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbModeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModeType.FormattingEnabled = true;
            this.cbModeType.ItemHeight = 22;
            this.cbModeType.Location = new System.Drawing.Point(10, 2);
            this.cbModeType.Name = "cbModeType";
            this.cbModeType.Size = new System.Drawing.Size(103, 28);
            this.cbModeType.TabIndex = 16;
            this.toolBarItemTip.SetToolTip(this.cbModeType, "模式剖面类型");
            this.cbModeType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ModeType_DrawItem);
            this.cbModeType.SelectedIndexChanged += new System.EventHandler(this.cbModeType_SelectedIndexChanged);
            // 
            // btnDrawMode
            // 
            this.btnDrawMode.Location = new System.Drawing.Point(458, 31);
            this.btnDrawMode.Name = "btnDrawMode";
            this.btnDrawMode.Size = new System.Drawing.Size(28, 28);
            this.btnDrawMode.TabIndex = 17;
            this.btnDrawMode.UseVisualStyleBackColor = true;
            this.btnDrawMode.Click += new System.EventHandler(this.btnDrawMode_Click);
            // 
            // cbLevelList
            // 
            this.cbLevelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLevelList.FormattingEnabled = true;
            this.cbLevelList.Location = new System.Drawing.Point(341, 6);
            this.cbLevelList.Name = "cbLevelList";
            this.cbLevelList.Size = new System.Drawing.Size(75, 20);
            this.cbLevelList.TabIndex = 20;
            this.toolBarItemTip.SetToolTip(this.cbLevelList, "层次");
            this.cbLevelList.SelectedIndexChanged += new System.EventHandler(this.cbLevelList_SelectedIndexChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(424, 2);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(28, 28);
            this.btnAdd.TabIndex = 21;
            this.toolBarItemTip.SetToolTip(this.btnAdd, "增加当前要素数据");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.OnBtnAddData);
            // 
            // btnRvsTimeX
            // 
            this.btnRvsTimeX.Image = ((System.Drawing.Image)(resources.GetObject("btnRvsTimeX.Image")));
            this.btnRvsTimeX.Location = new System.Drawing.Point(492, 31);
            this.btnRvsTimeX.Name = "btnRvsTimeX";
            this.btnRvsTimeX.Size = new System.Drawing.Size(28, 28);
            this.btnRvsTimeX.TabIndex = 22;
            this.toolBarItemTip.SetToolTip(this.btnRvsTimeX, "翻转时间显示");
            this.btnRvsTimeX.UseVisualStyleBackColor = true;
            this.btnRvsTimeX.Click += new System.EventHandler(this.OnBtnRvsTimeX);
            // 
            // btnAdvConfig
            // 
            this.btnAdvConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnAdvConfig.Image")));
            this.btnAdvConfig.Location = new System.Drawing.Point(458, 2);
            this.btnAdvConfig.Name = "btnAdvConfig";
            this.btnAdvConfig.Size = new System.Drawing.Size(28, 28);
            this.btnAdvConfig.TabIndex = 23;
            this.toolBarItemTip.SetToolTip(this.btnAdvConfig, "高级设置");
            this.btnAdvConfig.UseVisualStyleBackColor = true;
            this.btnAdvConfig.Visible = false;
            this.btnAdvConfig.Click += new System.EventHandler(this.OnBtnAdvConfig);
            // 
            // btnScreenShot
            // 
            this.btnScreenShot.Image = ((System.Drawing.Image)(resources.GetObject("btnScreenShot.Image")));
            this.btnScreenShot.Location = new System.Drawing.Point(492, 2);
            this.btnScreenShot.Name = "btnScreenShot";
            this.btnScreenShot.Size = new System.Drawing.Size(28, 28);
            this.btnScreenShot.TabIndex = 24;
            this.toolBarItemTip.SetToolTip(this.btnScreenShot, "截图至剪贴板");
            this.btnScreenShot.UseVisualStyleBackColor = true;
            this.btnScreenShot.Click += new System.EventHandler(this.OnBtnScreenShot);
            // 
            // cbElementList
            // 
            this.cbElementList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbElementList.DropDownWidth = 120;
            this.cbElementList.FormattingEnabled = true;
            this.cbElementList.Location = new System.Drawing.Point(209, 6);
            this.cbElementList.Name = "cbElementList";
            this.cbElementList.Size = new System.Drawing.Size(126, 20);
            this.cbElementList.TabIndex = 25;
            this.toolBarItemTip.SetToolTip(this.cbElementList, "要素");
            this.cbElementList.SelectedIndexChanged += new System.EventHandler(this.cbElementList_SelectedIndexChanged);
            // 
            // bwModeSection
            // 
            this.bwModeSection.WorkerSupportsCancellation = true;
            this.bwModeSection.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwLoadModeSection);
            this.bwModeSection.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgLoaderCompleted);
            // 
            // bwTryingStartTimer
            // 
            this.bwTryingStartTimer.Tick += new System.EventHandler(this.OnTryingStartTick);
            // 
            // bwTryingCancelTimer
            // 
            this.bwTryingCancelTimer.Tick += new System.EventHandler(this.OnTryingCancelTick);
            // 
            // updateLoadingTimer
            // 
            this.updateLoadingTimer.Interval = 500;
            this.updateLoadingTimer.Tick += new System.EventHandler(this.OnUpdateLoadingTick);
            // 
            // LoadingDataPanel
            // 
            this.LoadingDataPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LoadingDataPanel.Controls.Add(this.loadingStatusLabel);
            this.LoadingDataPanel.Controls.Add(this.loadingLabel);
            this.LoadingDataPanel.Controls.Add(this.LoadingCancelBtn);
            this.LoadingDataPanel.Controls.Add(this.loadingProgressBar);
            this.LoadingDataPanel.Location = new System.Drawing.Point(224, 209);
            this.LoadingDataPanel.Name = "LoadingDataPanel";
            this.LoadingDataPanel.Size = new System.Drawing.Size(322, 52);
            this.LoadingDataPanel.TabIndex = 18;
            this.LoadingDataPanel.Visible = false;
            // 
            // loadingStatusLabel
            // 
            this.loadingStatusLabel.Location = new System.Drawing.Point(295, 1);
            this.loadingStatusLabel.Name = "loadingStatusLabel";
            this.loadingStatusLabel.Size = new System.Drawing.Size(30, 20);
            this.loadingStatusLabel.TabIndex = 16;
            this.loadingStatusLabel.Text = "--";
            this.loadingStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // loadingLabel
            // 
            this.loadingLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.loadingLabel.Location = new System.Drawing.Point(3, 1);
            this.loadingLabel.Name = "loadingLabel";
            this.loadingLabel.Size = new System.Drawing.Size(300, 20);
            this.loadingLabel.TabIndex = 13;
            this.loadingLabel.Text = "正在加载数据，这取决于网络速度，请耐心等待.";
            this.loadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadingCancelBtn
            // 
            this.LoadingCancelBtn.Image = ((System.Drawing.Image)(resources.GetObject("LoadingCancelBtn.Image")));
            this.LoadingCancelBtn.Location = new System.Drawing.Point(121, 22);
            this.LoadingCancelBtn.Name = "LoadingCancelBtn";
            this.LoadingCancelBtn.Size = new System.Drawing.Size(83, 26);
            this.LoadingCancelBtn.TabIndex = 0;
            this.LoadingCancelBtn.Text = "  取消";
            this.LoadingCancelBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LoadingCancelBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.LoadingCancelBtn.UseVisualStyleBackColor = true;
            this.LoadingCancelBtn.Click += new System.EventHandler(this.OnBtnCancelLoadingClick);
            // 
            // loadingProgressBar
            // 
            this.loadingProgressBar.Location = new System.Drawing.Point(26, 5);
            this.loadingProgressBar.Name = "loadingProgressBar";
            this.loadingProgressBar.Size = new System.Drawing.Size(274, 12);
            this.loadingProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.loadingProgressBar.TabIndex = 15;
            this.loadingProgressBar.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_itemCtrlMgr);
            this.panel1.Location = new System.Drawing.Point(0, 62);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(770, 408);
            this.panel1.TabIndex = 19;
            // 
            // m_itemCtrlMgr
            // 
            this.m_itemCtrlMgr.BackColor = System.Drawing.SystemColors.Control;
            this.m_itemCtrlMgr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_itemCtrlMgr.Location = new System.Drawing.Point(0, 0);
            this.m_itemCtrlMgr.MenuColumns = null;
            this.m_itemCtrlMgr.MinimumSize = new System.Drawing.Size(200, 200);
            this.m_itemCtrlMgr.Name = "m_itemCtrlMgr";
            this.m_itemCtrlMgr.ShowColumnTitle = false;
            this.m_itemCtrlMgr.Size = new System.Drawing.Size(770, 408);
            this.m_itemCtrlMgr.TabIndex = 7;
            // 
            // panelLine
            // 
            this.panelLine.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelLine.Controls.Add(this.txtEndptlat);
            this.panelLine.Controls.Add(this.txtStartptlat);
            this.panelLine.Controls.Add(this.butLine);
            this.panelLine.Controls.Add(this.txtEndptlon);
            this.panelLine.Controls.Add(this.txtStartptlon);
            this.panelLine.Controls.Add(this.label3);
            this.panelLine.Controls.Add(this.label2);
            this.panelLine.Location = new System.Drawing.Point(522, 3);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(245, 54);
            this.panelLine.TabIndex = 26;
            // 
            // txtEndptlat
            // 
            this.txtEndptlat.Location = new System.Drawing.Point(138, 30);
            this.txtEndptlat.Name = "txtEndptlat";
            this.txtEndptlat.Size = new System.Drawing.Size(68, 21);
            this.txtEndptlat.TabIndex = 6;
            // 
            // txtStartptlat
            // 
            this.txtStartptlat.Location = new System.Drawing.Point(138, 3);
            this.txtStartptlat.Name = "txtStartptlat";
            this.txtStartptlat.Size = new System.Drawing.Size(68, 21);
            this.txtStartptlat.TabIndex = 5;
            // 
            // butLine
            // 
            this.butLine.Location = new System.Drawing.Point(206, 28);
            this.butLine.Name = "butLine";
            this.butLine.Size = new System.Drawing.Size(37, 23);
            this.butLine.TabIndex = 4;
            this.butLine.Text = "定位";
            this.butLine.UseVisualStyleBackColor = true;
            this.butLine.Click += new System.EventHandler(this.butLine_Click);
            // 
            // txtEndptlon
            // 
            this.txtEndptlon.Location = new System.Drawing.Point(74, 30);
            this.txtEndptlon.Name = "txtEndptlon";
            this.txtEndptlon.Size = new System.Drawing.Size(58, 21);
            this.txtEndptlon.TabIndex = 3;
            // 
            // txtStartptlon
            // 
            this.txtStartptlon.Location = new System.Drawing.Point(74, 3);
            this.txtStartptlon.Name = "txtStartptlon";
            this.txtStartptlon.Size = new System.Drawing.Size(58, 21);
            this.txtStartptlon.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "终点经纬度：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "起点经纬度：";
            // 
            // panelPoint
            // 
            this.panelPoint.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelPoint.Controls.Add(this.txtLatitudePoint);
            this.panelPoint.Controls.Add(this.label5);
            this.panelPoint.Controls.Add(this.butPoint);
            this.panelPoint.Controls.Add(this.txtLongitudePoint);
            this.panelPoint.Controls.Add(this.label4);
            this.panelPoint.Location = new System.Drawing.Point(522, 3);
            this.panelPoint.Name = "panelPoint";
            this.panelPoint.Size = new System.Drawing.Size(245, 54);
            this.panelPoint.TabIndex = 8;
            // 
            // txtLatitudePoint
            // 
            this.txtLatitudePoint.Location = new System.Drawing.Point(52, 30);
            this.txtLatitudePoint.Name = "txtLatitudePoint";
            this.txtLatitudePoint.Size = new System.Drawing.Size(74, 21);
            this.txtLatitudePoint.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "纬度：";
            // 
            // butPoint
            // 
            this.butPoint.Location = new System.Drawing.Point(132, 25);
            this.butPoint.Name = "butPoint";
            this.butPoint.Size = new System.Drawing.Size(38, 23);
            this.butPoint.TabIndex = 5;
            this.butPoint.Text = "定位";
            this.butPoint.UseVisualStyleBackColor = true;
            this.butPoint.Click += new System.EventHandler(this.butPoint_Click);
            // 
            // txtLongitudePoint
            // 
            this.txtLongitudePoint.Location = new System.Drawing.Point(52, 5);
            this.txtLongitudePoint.Name = "txtLongitudePoint";
            this.txtLongitudePoint.Size = new System.Drawing.Size(74, 21);
            this.txtLongitudePoint.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "经度：";
            // 
            // panelSpaceVertical
            // 
            this.panelSpaceVertical.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelSpaceVertical.Controls.Add(this.txtSVEndptlat);
            this.panelSpaceVertical.Controls.Add(this.txtSVStartptlat);
            this.panelSpaceVertical.Controls.Add(this.butSpaceVertical);
            this.panelSpaceVertical.Controls.Add(this.txtSVEndptlon);
            this.panelSpaceVertical.Controls.Add(this.txtSVStartptlon);
            this.panelSpaceVertical.Controls.Add(this.label6);
            this.panelSpaceVertical.Controls.Add(this.label7);
            this.panelSpaceVertical.Location = new System.Drawing.Point(522, 3);
            this.panelSpaceVertical.Name = "panelSpaceVertical";
            this.panelSpaceVertical.Size = new System.Drawing.Size(245, 54);
            this.panelSpaceVertical.TabIndex = 27;
            // 
            // txtSVEndptlat
            // 
            this.txtSVEndptlat.Location = new System.Drawing.Point(138, 30);
            this.txtSVEndptlat.Name = "txtSVEndptlat";
            this.txtSVEndptlat.Size = new System.Drawing.Size(68, 21);
            this.txtSVEndptlat.TabIndex = 6;
            // 
            // txtSVStartptlat
            // 
            this.txtSVStartptlat.Location = new System.Drawing.Point(138, 3);
            this.txtSVStartptlat.Name = "txtSVStartptlat";
            this.txtSVStartptlat.Size = new System.Drawing.Size(68, 21);
            this.txtSVStartptlat.TabIndex = 5;
            // 
            // butSpaceVertical
            // 
            this.butSpaceVertical.Location = new System.Drawing.Point(206, 28);
            this.butSpaceVertical.Name = "butSpaceVertical";
            this.butSpaceVertical.Size = new System.Drawing.Size(37, 23);
            this.butSpaceVertical.TabIndex = 4;
            this.butSpaceVertical.Text = "定位";
            this.butSpaceVertical.UseVisualStyleBackColor = true;
            this.butSpaceVertical.Click += new System.EventHandler(this.butSpaceVertical_Click);
            // 
            // txtSVEndptlon
            // 
            this.txtSVEndptlon.Location = new System.Drawing.Point(74, 30);
            this.txtSVEndptlon.Name = "txtSVEndptlon";
            this.txtSVEndptlon.Size = new System.Drawing.Size(58, 21);
            this.txtSVEndptlon.TabIndex = 3;
            // 
            // txtSVStartptlon
            // 
            this.txtSVStartptlon.Location = new System.Drawing.Point(74, 3);
            this.txtSVStartptlon.Name = "txtSVStartptlon";
            this.txtSVStartptlon.Size = new System.Drawing.Size(58, 21);
            this.txtSVStartptlon.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "终点经纬度：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "起点经纬度：";
            // 
            // Form1
            // 
            this.Controls.Add(this.panelSpaceVertical);
            this.Controls.Add(this.panelLine);
            this.Controls.Add(this.cbElementList);
            this.Controls.Add(this.panelPoint);
            this.Controls.Add(this.btnScreenShot);
            this.Controls.Add(this.btnAdvConfig);
            this.Controls.Add(this.btnRvsTimeX);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.cbLevelList);
            this.Controls.Add(this.LoadingDataPanel);
            this.Controls.Add(this.btnDrawMode);
            this.Controls.Add(this.cbModeType);
            this.Controls.Add(this.cbForecast);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.cbSubModeList);
            this.Controls.Add(this.dateTimePickerEnd);
            this.Controls.Add(this.dateTimePickerSt);
            this.Controls.Add(this.cbTimeInterval);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Size = new System.Drawing.Size(770, 470);
            this.LoadingDataPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelLine.ResumeLayout(false);
            this.panelLine.PerformLayout();
            this.panelPoint.ResumeLayout(false);
            this.panelPoint.PerformLayout();
            this.panelSpaceVertical.ResumeLayout(false);
            this.panelSpaceVertical.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox cbForecast;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.ComboBox cbSubModeList;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerSt;
        private System.Windows.Forms.ComboBox cbTimeInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ComboBox cbModeType;
        private System.Windows.Forms.Button btnDrawMode;
        private System.Windows.Forms.ToolTip toolBarItemTip;
        private System.ComponentModel.BackgroundWorker bwModeSection;
        private System.Windows.Forms.Timer bwTryingStartTimer;
        private System.Windows.Forms.Timer bwTryingCancelTimer;
        private System.Windows.Forms.Timer updateLoadingTimer;
        private System.Windows.Forms.Panel LoadingDataPanel;
        private System.Windows.Forms.Label loadingStatusLabel;
        private System.Windows.Forms.Label loadingLabel;
        private System.Windows.Forms.Button LoadingCancelBtn;
        private System.Windows.Forms.ProgressBar loadingProgressBar;
        private System.Windows.Forms.Panel panel1;
        private NCharts.ItemCtrlMgr m_itemCtrlMgr;
        private System.Windows.Forms.ComboBox cbLevelList;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRvsTimeX;
        private System.Windows.Forms.Button btnAdvConfig;
        private System.Windows.Forms.Button btnScreenShot;
        private System.Windows.Forms.ComboBox cbElementList;
        private System.Windows.Forms.Panel panelLine;
        private System.Windows.Forms.Button butLine;
        private System.Windows.Forms.TextBox txtEndptlon;
        private System.Windows.Forms.TextBox txtStartptlon;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelPoint;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butPoint;
        private System.Windows.Forms.TextBox txtLongitudePoint;
        private System.Windows.Forms.TextBox txtEndptlat;
        private System.Windows.Forms.TextBox txtStartptlat;
        private System.Windows.Forms.TextBox txtLatitudePoint;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelSpaceVertical;
        private System.Windows.Forms.TextBox txtSVEndptlat;
        private System.Windows.Forms.TextBox txtSVStartptlat;
        private System.Windows.Forms.Button butSpaceVertical;
        private System.Windows.Forms.TextBox txtSVEndptlon;
        private System.Windows.Forms.TextBox txtSVStartptlon;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
    }
}
