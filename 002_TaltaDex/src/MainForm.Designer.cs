namespace TaltaDex
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.appHomePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeSiteAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.classWorksheetToolTip = new System.Windows.Forms.ToolStripMenuItem();
            this.classWorksheetPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadTodayFirstClassWorksheetInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadTodayClassWorksheetInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadNewClassWorksheetInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.updateCustomClassWorksheetInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.syncClassWorksheetSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.classWorksheetSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.attendanceSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadTodaySchoolAttendanceInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadNewSchoolAttendanceInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadCustomSchoolAttendanceInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadCustomUserAttendanceInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.attendancePanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.attendanceSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schoolAttendanceSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.buffetSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buffetReservePanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buffetAdminPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buffetSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buffetSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HFPSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HFPSAdminPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HFPSSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HFPSSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.libraryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.libraryAdminPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.librarySyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.librarySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OMRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OMRScannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OMRProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OMRSendInfo2ServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OMRSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.utilsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDanaInfoHS1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDanaWorkbookHS1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDanaInfoHS2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDanaWorkbookHS2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.POSSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSchoolProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartWSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "همکلاسی";
            this.notifyIcon.Visible = true;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.appHomePageToolStripMenuItem,
            this.changeSiteAddressToolStripMenuItem,
            this.classWorksheetToolTip,
            this.attendanceSystemToolStripMenuItem,
            this.buffetSystemToolStripMenuItem,
            this.HFPSystemToolStripMenuItem,
            this.libraryToolStripMenuItem,
            this.OMRToolStripMenuItem,
            this.utilsToolStripMenuItem,
            this.addSchoolProfileToolStripMenuItem,
            this.restartWSToolStripMenuItem,
            this.upgradeToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.contextMenuStrip.Size = new System.Drawing.Size(213, 424);
            // 
            // appHomePageToolStripMenuItem
            // 
            this.appHomePageToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.homepage;
            this.appHomePageToolStripMenuItem.Name = "appHomePageToolStripMenuItem";
            this.appHomePageToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.appHomePageToolStripMenuItem.Text = "پنل مدیریت";
            this.appHomePageToolStripMenuItem.Click += new System.EventHandler(this.appHomePageToolStripMenuItem_Click);
            // 
            // changeSiteAddressToolStripMenuItem
            // 
            this.changeSiteAddressToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.change_URL;
            this.changeSiteAddressToolStripMenuItem.Name = "changeSiteAddressToolStripMenuItem";
            this.changeSiteAddressToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.changeSiteAddressToolStripMenuItem.Text = "تغییر آدرس سایت";
            this.changeSiteAddressToolStripMenuItem.Click += new System.EventHandler(this.changeSiteAddressToolStripMenuItem_Click);
            // 
            // classWorksheetToolTip
            // 
            this.classWorksheetToolTip.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.classWorksheetPanelToolStripMenuItem,
            this.uploadTodayFirstClassWorksheetInfo,
            this.uploadTodayClassWorksheetInfo,
            this.uploadNewClassWorksheetInfo,
            this.updateCustomClassWorksheetInfo,
            this.syncClassWorksheetSettings,
            this.classWorksheetSettings});
            this.classWorksheetToolTip.Image = global::TaltaDex.Properties.Resources.class_worksheet;
            this.classWorksheetToolTip.Name = "classWorksheetToolTip";
            this.classWorksheetToolTip.Size = new System.Drawing.Size(212, 30);
            this.classWorksheetToolTip.Text = "دفاتر کلاسی";
            // 
            // classWorksheetPanelToolStripMenuItem
            // 
            this.classWorksheetPanelToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.class_worksheet_panel;
            this.classWorksheetPanelToolStripMenuItem.Name = "classWorksheetPanelToolStripMenuItem";
            this.classWorksheetPanelToolStripMenuItem.Size = new System.Drawing.Size(431, 26);
            this.classWorksheetPanelToolStripMenuItem.Text = "صفحه ی اصلی پنل";
            this.classWorksheetPanelToolStripMenuItem.Click += new System.EventHandler(this.classWorksheetPanelToolStripMenuItem_Click);
            // 
            // uploadTodayFirstClassWorksheetInfo
            // 
            this.uploadTodayFirstClassWorksheetInfo.Image = global::TaltaDex.Properties.Resources.upload_first_class_info;
            this.uploadTodayFirstClassWorksheetInfo.Name = "uploadTodayFirstClassWorksheetInfo";
            this.uploadTodayFirstClassWorksheetInfo.Size = new System.Drawing.Size(431, 26);
            this.uploadTodayFirstClassWorksheetInfo.Text = "ارسال اطلاعات ساعت اول جهت حضور و غیاب به سرور";
            this.uploadTodayFirstClassWorksheetInfo.Click += new System.EventHandler(this.uploadTodayFirstClassWorksheetInfo_Click);
            // 
            // uploadTodayClassWorksheetInfo
            // 
            this.uploadTodayClassWorksheetInfo.Image = global::TaltaDex.Properties.Resources.upload_today_info;
            this.uploadTodayClassWorksheetInfo.Name = "uploadTodayClassWorksheetInfo";
            this.uploadTodayClassWorksheetInfo.Size = new System.Drawing.Size(431, 26);
            this.uploadTodayClassWorksheetInfo.Text = "ارسال اطلاعات امروز به سرور";
            this.uploadTodayClassWorksheetInfo.Click += new System.EventHandler(this.uploadTodayClassWorksheetInfo_Click);
            // 
            // uploadNewClassWorksheetInfo
            // 
            this.uploadNewClassWorksheetInfo.Image = global::TaltaDex.Properties.Resources.upload_new_info;
            this.uploadNewClassWorksheetInfo.Name = "uploadNewClassWorksheetInfo";
            this.uploadNewClassWorksheetInfo.Size = new System.Drawing.Size(431, 26);
            this.uploadNewClassWorksheetInfo.Text = "ارسال همه اطلاعات جدید به سرور";
            this.uploadNewClassWorksheetInfo.Click += new System.EventHandler(this.uploadNewClassWorksheetInfo_Click);
            // 
            // updateCustomClassWorksheetInfo
            // 
            this.updateCustomClassWorksheetInfo.Image = global::TaltaDex.Properties.Resources.upload_custom_info;
            this.updateCustomClassWorksheetInfo.Name = "updateCustomClassWorksheetInfo";
            this.updateCustomClassWorksheetInfo.Size = new System.Drawing.Size(431, 26);
            this.updateCustomClassWorksheetInfo.Text = "ارسال اطلاعات از تاریخ دلخواه به سرور";
            this.updateCustomClassWorksheetInfo.Click += new System.EventHandler(this.updateCustomClassWorksheetInfo_Click);
            // 
            // syncClassWorksheetSettings
            // 
            this.syncClassWorksheetSettings.Image = global::TaltaDex.Properties.Resources.sync;
            this.syncClassWorksheetSettings.Name = "syncClassWorksheetSettings";
            this.syncClassWorksheetSettings.Size = new System.Drawing.Size(431, 26);
            this.syncClassWorksheetSettings.Text = "همگام سازی با سرور";
            this.syncClassWorksheetSettings.Click += new System.EventHandler(this.syncClassWorksheetSettings_Click);
            // 
            // classWorksheetSettings
            // 
            this.classWorksheetSettings.Image = global::TaltaDex.Properties.Resources.settings;
            this.classWorksheetSettings.Name = "classWorksheetSettings";
            this.classWorksheetSettings.Size = new System.Drawing.Size(431, 26);
            this.classWorksheetSettings.Text = "تنظیمات";
            this.classWorksheetSettings.Click += new System.EventHandler(this.classWorksheetSettings_Click);
            // 
            // attendanceSystemToolStripMenuItem
            // 
            this.attendanceSystemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uploadTodaySchoolAttendanceInfo,
            this.uploadNewSchoolAttendanceInfo,
            this.uploadCustomSchoolAttendanceInfo,
            this.uploadCustomUserAttendanceInfo,
            this.attendancePanelToolStripMenuItem,
            this.attendanceSyncToolStripMenuItem,
            this.schoolAttendanceSettings});
            this.attendanceSystemToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("attendanceSystemToolStripMenuItem.Image")));
            this.attendanceSystemToolStripMenuItem.Name = "attendanceSystemToolStripMenuItem";
            this.attendanceSystemToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.attendanceSystemToolStripMenuItem.Text = "حضور و غیاب";
            // 
            // uploadTodaySchoolAttendanceInfo
            // 
            this.uploadTodaySchoolAttendanceInfo.Image = global::TaltaDex.Properties.Resources.upload_today_info;
            this.uploadTodaySchoolAttendanceInfo.Name = "uploadTodaySchoolAttendanceInfo";
            this.uploadTodaySchoolAttendanceInfo.Size = new System.Drawing.Size(330, 26);
            this.uploadTodaySchoolAttendanceInfo.Text = "ارسال اطلاعات امروز به سرور";
            this.uploadTodaySchoolAttendanceInfo.Click += new System.EventHandler(this.uploadTodaySchoolAttendanceInfo_Click);
            // 
            // uploadNewSchoolAttendanceInfo
            // 
            this.uploadNewSchoolAttendanceInfo.Image = global::TaltaDex.Properties.Resources.upload_new_info;
            this.uploadNewSchoolAttendanceInfo.Name = "uploadNewSchoolAttendanceInfo";
            this.uploadNewSchoolAttendanceInfo.Size = new System.Drawing.Size(330, 26);
            this.uploadNewSchoolAttendanceInfo.Text = "ارسال همه اطلاعات جدید به سرور";
            this.uploadNewSchoolAttendanceInfo.Click += new System.EventHandler(this.uploadNewSchoolAttendanceInfo_Click);
            // 
            // uploadCustomSchoolAttendanceInfo
            // 
            this.uploadCustomSchoolAttendanceInfo.Image = global::TaltaDex.Properties.Resources.upload_custom_info;
            this.uploadCustomSchoolAttendanceInfo.Name = "uploadCustomSchoolAttendanceInfo";
            this.uploadCustomSchoolAttendanceInfo.Size = new System.Drawing.Size(330, 26);
            this.uploadCustomSchoolAttendanceInfo.Text = "ارسال اطلاعات از تاریخ دلخواه به سرور";
            this.uploadCustomSchoolAttendanceInfo.Click += new System.EventHandler(this.uploadCustomSchoolAttendanceInfo_Click);
            // 
            // uploadCustomUserAttendanceInfo
            // 
            this.uploadCustomUserAttendanceInfo.Image = global::TaltaDex.Properties.Resources.admin_panel;
            this.uploadCustomUserAttendanceInfo.Name = "uploadCustomUserAttendanceInfo";
            this.uploadCustomUserAttendanceInfo.Size = new System.Drawing.Size(330, 26);
            this.uploadCustomUserAttendanceInfo.Text = "ارسال اطلاعات کاربر دلخواه به سرور";
            this.uploadCustomUserAttendanceInfo.Click += new System.EventHandler(this.uploadCustomUserAttendanceInfo_Click);
            // 
            // attendancePanelToolStripMenuItem
            // 
            this.attendancePanelToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.attendance_panel;
            this.attendancePanelToolStripMenuItem.Name = "attendancePanelToolStripMenuItem";
            this.attendancePanelToolStripMenuItem.Size = new System.Drawing.Size(330, 26);
            this.attendancePanelToolStripMenuItem.Text = "پنل کنترل تردد";
            this.attendancePanelToolStripMenuItem.Click += new System.EventHandler(this.attendancePanelToolStripMenuItem_Click);
            // 
            // attendanceSyncToolStripMenuItem
            // 
            this.attendanceSyncToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.sync;
            this.attendanceSyncToolStripMenuItem.Name = "attendanceSyncToolStripMenuItem";
            this.attendanceSyncToolStripMenuItem.Size = new System.Drawing.Size(330, 26);
            this.attendanceSyncToolStripMenuItem.Text = "همگام سازی با سرور";
            this.attendanceSyncToolStripMenuItem.Click += new System.EventHandler(this.attendanceSyncToolStripMenuItem_Click);
            // 
            // schoolAttendanceSettings
            // 
            this.schoolAttendanceSettings.Image = global::TaltaDex.Properties.Resources.settings;
            this.schoolAttendanceSettings.Name = "schoolAttendanceSettings";
            this.schoolAttendanceSettings.Size = new System.Drawing.Size(330, 26);
            this.schoolAttendanceSettings.Text = "تنظیمات";
            this.schoolAttendanceSettings.Click += new System.EventHandler(this.schoolAttendanceSettings_Click);
            // 
            // buffetSystemToolStripMenuItem
            // 
            this.buffetSystemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buffetReservePanelToolStripMenuItem,
            this.buffetAdminPanelToolStripMenuItem,
            this.buffetSyncToolStripMenuItem,
            this.buffetSettingsToolStripMenuItem});
            this.buffetSystemToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.buffet_kiosk;
            this.buffetSystemToolStripMenuItem.Name = "buffetSystemToolStripMenuItem";
            this.buffetSystemToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.buffetSystemToolStripMenuItem.Text = "بوفه الکترونیک";
            // 
            // buffetReservePanelToolStripMenuItem
            // 
            this.buffetReservePanelToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.buffet_reserve;
            this.buffetReservePanelToolStripMenuItem.Name = "buffetReservePanelToolStripMenuItem";
            this.buffetReservePanelToolStripMenuItem.Size = new System.Drawing.Size(216, 26);
            this.buffetReservePanelToolStripMenuItem.Text = "پنل رزرو";
            this.buffetReservePanelToolStripMenuItem.Click += new System.EventHandler(this.buffetReserveToolStripMenuItem_Click);
            // 
            // buffetAdminPanelToolStripMenuItem
            // 
            this.buffetAdminPanelToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.admin_panel;
            this.buffetAdminPanelToolStripMenuItem.Name = "buffetAdminPanelToolStripMenuItem";
            this.buffetAdminPanelToolStripMenuItem.Size = new System.Drawing.Size(216, 26);
            this.buffetAdminPanelToolStripMenuItem.Text = "پنل مدیریت";
            this.buffetAdminPanelToolStripMenuItem.Click += new System.EventHandler(this.buffetAdminPanelToolStripMenuItem_Click);
            // 
            // buffetSyncToolStripMenuItem
            // 
            this.buffetSyncToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.sync;
            this.buffetSyncToolStripMenuItem.Name = "buffetSyncToolStripMenuItem";
            this.buffetSyncToolStripMenuItem.Size = new System.Drawing.Size(216, 26);
            this.buffetSyncToolStripMenuItem.Text = "همگام سازی با سرور";
            this.buffetSyncToolStripMenuItem.Click += new System.EventHandler(this.buffetSyncToolStripMenuItem_Click);
            // 
            // buffetSettingsToolStripMenuItem
            // 
            this.buffetSettingsToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.settings;
            this.buffetSettingsToolStripMenuItem.Name = "buffetSettingsToolStripMenuItem";
            this.buffetSettingsToolStripMenuItem.Size = new System.Drawing.Size(216, 26);
            this.buffetSettingsToolStripMenuItem.Text = "تنظیمات";
            this.buffetSettingsToolStripMenuItem.Click += new System.EventHandler(this.buffetSettingsToolStripMenuItem_Click);
            // 
            // HFPSystemToolStripMenuItem
            // 
            this.HFPSystemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HFPSAdminPanelToolStripMenuItem,
            this.HFPSSyncToolStripMenuItem,
            this.HFPSSettingsToolStripMenuItem});
            this.HFPSystemToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.food;
            this.HFPSystemToolStripMenuItem.Name = "HFPSystemToolStripMenuItem";
            this.HFPSystemToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.HFPSystemToolStripMenuItem.Text = "اتوماسیون تغذیه";
            // 
            // HFPSAdminPanelToolStripMenuItem
            // 
            this.HFPSAdminPanelToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.admin_panel;
            this.HFPSAdminPanelToolStripMenuItem.Name = "HFPSAdminPanelToolStripMenuItem";
            this.HFPSAdminPanelToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.HFPSAdminPanelToolStripMenuItem.Text = "پنل مدیریت";
            this.HFPSAdminPanelToolStripMenuItem.Click += new System.EventHandler(this.HFPSAdminPanelToolStripMenuItem_Click);
            // 
            // HFPSSyncToolStripMenuItem
            // 
            this.HFPSSyncToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.sync;
            this.HFPSSyncToolStripMenuItem.Name = "HFPSSyncToolStripMenuItem";
            this.HFPSSyncToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.HFPSSyncToolStripMenuItem.Text = "همگام سازی";
            this.HFPSSyncToolStripMenuItem.Click += new System.EventHandler(this.HFPSSyncToolStripMenuItem_Click);
            // 
            // HFPSSettingsToolStripMenuItem
            // 
            this.HFPSSettingsToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.settings;
            this.HFPSSettingsToolStripMenuItem.Name = "HFPSSettingsToolStripMenuItem";
            this.HFPSSettingsToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.HFPSSettingsToolStripMenuItem.Text = "تنظیمات";
            this.HFPSSettingsToolStripMenuItem.Click += new System.EventHandler(this.HFPSSettingsToolStripMenuItem_Click);
            // 
            // libraryToolStripMenuItem
            // 
            this.libraryToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.libraryAdminPanelToolStripMenuItem,
            this.librarySyncToolStripMenuItem,
            this.librarySettingsToolStripMenuItem});
            this.libraryToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.library;
            this.libraryToolStripMenuItem.Name = "libraryToolStripMenuItem";
            this.libraryToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.libraryToolStripMenuItem.Text = "کتابخانه الکترونیک";
            // 
            // libraryAdminPanelToolStripMenuItem
            // 
            this.libraryAdminPanelToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.admin_panel;
            this.libraryAdminPanelToolStripMenuItem.Name = "libraryAdminPanelToolStripMenuItem";
            this.libraryAdminPanelToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.libraryAdminPanelToolStripMenuItem.Text = "پنل مدیریت";
            this.libraryAdminPanelToolStripMenuItem.Click += new System.EventHandler(this.libraryAdminPanelToolStripMenuItem_Click);
            // 
            // librarySyncToolStripMenuItem
            // 
            this.librarySyncToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.sync;
            this.librarySyncToolStripMenuItem.Name = "librarySyncToolStripMenuItem";
            this.librarySyncToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.librarySyncToolStripMenuItem.Text = "همگام سازی";
            this.librarySyncToolStripMenuItem.Click += new System.EventHandler(this.librarySyncToolStripMenuItem_Click);
            // 
            // librarySettingsToolStripMenuItem
            // 
            this.librarySettingsToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.settings;
            this.librarySettingsToolStripMenuItem.Name = "librarySettingsToolStripMenuItem";
            this.librarySettingsToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.librarySettingsToolStripMenuItem.Text = "تنظیمات";
            this.librarySettingsToolStripMenuItem.Click += new System.EventHandler(this.librarySettingsToolStripMenuItem_Click);
            // 
            // OMRToolStripMenuItem
            // 
            this.OMRToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OMRScannerToolStripMenuItem,
            this.OMRProcessToolStripMenuItem,
            this.OMRSendInfo2ServerToolStripMenuItem,
            this.OMRSettingsToolStripMenuItem});
            this.OMRToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.OMR;
            this.OMRToolStripMenuItem.Name = "OMRToolStripMenuItem";
            this.OMRToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.OMRToolStripMenuItem.Text = "تصحیح اوراق";
            // 
            // OMRScannerToolStripMenuItem
            // 
            this.OMRScannerToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.scanner;
            this.OMRScannerToolStripMenuItem.Name = "OMRScannerToolStripMenuItem";
            this.OMRScannerToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
            this.OMRScannerToolStripMenuItem.Text = "اسکن اوراق";
            this.OMRScannerToolStripMenuItem.Click += new System.EventHandler(this.OMRScannerToolStripMenuItem_Click);
            // 
            // OMRProcessToolStripMenuItem
            // 
            this.OMRProcessToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.class_worksheet;
            this.OMRProcessToolStripMenuItem.Name = "OMRProcessToolStripMenuItem";
            this.OMRProcessToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
            this.OMRProcessToolStripMenuItem.Text = "پردازش اوراق از فایل";
            this.OMRProcessToolStripMenuItem.Click += new System.EventHandler(this.OMRProcessToolStripMenuItem_Click);
            // 
            // OMRSendInfo2ServerToolStripMenuItem
            // 
            this.OMRSendInfo2ServerToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.upload;
            this.OMRSendInfo2ServerToolStripMenuItem.Name = "OMRSendInfo2ServerToolStripMenuItem";
            this.OMRSendInfo2ServerToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
            this.OMRSendInfo2ServerToolStripMenuItem.Text = "ارسال اطلاعات به سرور";
            this.OMRSendInfo2ServerToolStripMenuItem.Click += new System.EventHandler(this.OMRSendInfo2ServerToolStripMenuItem_Click);
            // 
            // OMRSettingsToolStripMenuItem
            // 
            this.OMRSettingsToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.settings;
            this.OMRSettingsToolStripMenuItem.Name = "OMRSettingsToolStripMenuItem";
            this.OMRSettingsToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
            this.OMRSettingsToolStripMenuItem.Text = "تنظیمات";
            this.OMRSettingsToolStripMenuItem.Click += new System.EventHandler(this.OMRSettingsToolStripMenuItem_Click);
            // 
            // utilsToolStripMenuItem
            // 
            this.utilsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importDanaInfoHS1ToolStripMenuItem,
            this.importDanaWorkbookHS1ToolStripMenuItem,
            this.importDanaInfoHS2ToolStripMenuItem,
            this.importDanaWorkbookHS2ToolStripMenuItem,
            this.POSSettingsToolStripMenuItem});
            this.utilsToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.utils;
            this.utilsToolStripMenuItem.Name = "utilsToolStripMenuItem";
            this.utilsToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.utilsToolStripMenuItem.Text = "امکانات";
            // 
            // importDanaInfoHS1ToolStripMenuItem
            // 
            this.importDanaInfoHS1ToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.importFromDana;
            this.importDanaInfoHS1ToolStripMenuItem.Name = "importDanaInfoHS1ToolStripMenuItem";
            this.importDanaInfoHS1ToolStripMenuItem.Size = new System.Drawing.Size(353, 30);
            this.importDanaInfoHS1ToolStripMenuItem.Text = "ورود اطلاعات از دانا (متوسطه دوره اول)";
            this.importDanaInfoHS1ToolStripMenuItem.Click += new System.EventHandler(this.importDanaInfoHS1ToolStripMenuItem_Click);
            // 
            // importDanaWorkbookHS1ToolStripMenuItem
            // 
            this.importDanaWorkbookHS1ToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.workbook;
            this.importDanaWorkbookHS1ToolStripMenuItem.Name = "importDanaWorkbookHS1ToolStripMenuItem";
            this.importDanaWorkbookHS1ToolStripMenuItem.Size = new System.Drawing.Size(353, 30);
            this.importDanaWorkbookHS1ToolStripMenuItem.Text = "ورود کارنامه دانا (متوسطه دوره اول)";
            this.importDanaWorkbookHS1ToolStripMenuItem.Click += new System.EventHandler(this.importDanaWorkbookHS1ToolStripMenuItem_Click);
            // 
            // importDanaInfoHS2ToolStripMenuItem
            // 
            this.importDanaInfoHS2ToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.importFromDana;
            this.importDanaInfoHS2ToolStripMenuItem.Name = "importDanaInfoHS2ToolStripMenuItem";
            this.importDanaInfoHS2ToolStripMenuItem.Size = new System.Drawing.Size(353, 30);
            this.importDanaInfoHS2ToolStripMenuItem.Text = "ورود اطلاعات از دانا (متوسطه دوره دوم)";
            this.importDanaInfoHS2ToolStripMenuItem.Click += new System.EventHandler(this.importDanaInfoHS2ToolStripMenuItem_Click);
            // 
            // importDanaWorkbookHS2ToolStripMenuItem
            // 
            this.importDanaWorkbookHS2ToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.workbook;
            this.importDanaWorkbookHS2ToolStripMenuItem.Name = "importDanaWorkbookHS2ToolStripMenuItem";
            this.importDanaWorkbookHS2ToolStripMenuItem.Size = new System.Drawing.Size(353, 30);
            this.importDanaWorkbookHS2ToolStripMenuItem.Text = "ورود کارنامه دانا (متوسطه دوره دوم)";
            this.importDanaWorkbookHS2ToolStripMenuItem.Click += new System.EventHandler(this.importDanaWorkbookHS2ToolStripMenuItem_Click);
            // 
            // POSSettingsToolStripMenuItem
            // 
            this.POSSettingsToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.POS;
            this.POSSettingsToolStripMenuItem.Name = "POSSettingsToolStripMenuItem";
            this.POSSettingsToolStripMenuItem.Size = new System.Drawing.Size(353, 30);
            this.POSSettingsToolStripMenuItem.Text = "تنظیمات پایانه فروش";
            this.POSSettingsToolStripMenuItem.Click += new System.EventHandler(this.POSSettingsToolStripMenuItem_Click);
            // 
            // addSchoolProfileToolStripMenuItem
            // 
            this.addSchoolProfileToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.add_school_profile;
            this.addSchoolProfileToolStripMenuItem.Name = "addSchoolProfileToolStripMenuItem";
            this.addSchoolProfileToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.addSchoolProfileToolStripMenuItem.Text = "افزودن پروفایل جدید";
            this.addSchoolProfileToolStripMenuItem.Click += new System.EventHandler(this.addSchoolProfileToolStripMenuItem_Click);
            // 
            // restartWSToolStripMenuItem
            // 
            this.restartWSToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.quick_restart;
            this.restartWSToolStripMenuItem.Name = "restartWSToolStripMenuItem";
            this.restartWSToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.restartWSToolStripMenuItem.Text = "شروع دوباره";
            this.restartWSToolStripMenuItem.Click += new System.EventHandler(this.restartWSToolStripMenuItem_Click);
            // 
            // upgradeToolStripMenuItem
            // 
            this.upgradeToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.upgrade;
            this.upgradeToolStripMenuItem.Name = "upgradeToolStripMenuItem";
            this.upgradeToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.upgradeToolStripMenuItem.Text = "به روز رسانی";
            this.upgradeToolStripMenuItem.Click += new System.EventHandler(this.upgradeToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.melvivia;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.aboutToolStripMenuItem.Text = "درباره همکلاسی";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::TaltaDex.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(212, 30);
            this.exitToolStripMenuItem.Text = "خروج";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 199);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MainForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Text = "RALTEBEX Launcher";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartWSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appHomePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem attendanceSystemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schoolAttendanceSettings;
        private System.Windows.Forms.ToolStripMenuItem uploadTodaySchoolAttendanceInfo;
        private System.Windows.Forms.ToolStripMenuItem changeSiteAddressToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadNewSchoolAttendanceInfo;
        private System.Windows.Forms.ToolStripMenuItem classWorksheetToolTip;
        private System.Windows.Forms.ToolStripMenuItem uploadTodayClassWorksheetInfo;
        private System.Windows.Forms.ToolStripMenuItem uploadNewClassWorksheetInfo;
        private System.Windows.Forms.ToolStripMenuItem classWorksheetSettings;
        private System.Windows.Forms.ToolStripMenuItem syncClassWorksheetSettings;
        private System.Windows.Forms.ToolStripMenuItem updateCustomClassWorksheetInfo;
        private System.Windows.Forms.ToolStripMenuItem uploadCustomSchoolAttendanceInfo;
        private System.Windows.Forms.ToolStripMenuItem classWorksheetPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadTodayFirstClassWorksheetInfo;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upgradeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSchoolProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buffetSystemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buffetReservePanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buffetAdminPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buffetSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buffetSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HFPSystemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HFPSAdminPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HFPSSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HFPSSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem attendanceSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem attendancePanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem libraryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem libraryAdminPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem librarySyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem librarySettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OMRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OMRScannerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OMRSendInfo2ServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OMRSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadCustomUserAttendanceInfo;
        private System.Windows.Forms.ToolStripMenuItem utilsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importDanaWorkbookHS2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importDanaInfoHS2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importDanaInfoHS1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importDanaWorkbookHS1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OMRProcessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem POSSettingsToolStripMenuItem;
    }
}
