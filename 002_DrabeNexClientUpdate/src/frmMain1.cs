/*
 * Runs a borderless update window that compares the local client's version with the server's, then
 * downloads and applies either a setup package or a DLL package. When shown, it loads server info
 * on a worker and then either waits for the user's choice or, for a mandatory update, starts at
 * once. StartUpdating chains connect, download, save, extract and file replacement through
 * completion handlers, and can follow them with a second DLL download. progressValue is shared by
 * all stages, so RoolBackAction can undo the current stage and CloseApp can pick a message.
 * Leaving the window ends the process through WinUtil.KillCurrentProcess, after postponement flags
 * are saved or the current stage is rolled back as the case requires.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using DrabeNex.ClientUpdate.Contracts;
using DrabeNex.ClientUpdate.Utility;

namespace DrabeNex.ClientUpdate
{
    public partial class frmMain1 : Form
    {
        /// <summary>
        /// Screen position of the cursor when a left-button drag starts on the title strip. It is
        /// paired with formPoint to move the borderless window.
        /// </summary>
        private Point mousePoint;
        /// <summary>
        /// Window location captured at the same moment. Each mouse move places the form at this
        /// point plus the distance the cursor has travelled since the press.
        /// </summary>
        private Point formPoint;
        /// <summary>
        /// Stage of the running update. RoolBackAction reads it to pick what to undo, and CloseApp
        /// reads it to pick the error message. It starts at 0, so closing before any update undoes
        /// nothing and shows no message; StartUpdating moves it through 1, 2 and 3 and back to 0
        /// once files are replaced.
        /// </summary>
        private int progressValue = 0;
        /// <summary>
        /// Set when StartUpdating begins and not cleared in this form. btnClose_Click uses it to
        /// choose between confirming a cancel with rollback and simply postponing.
        /// </summary>
        private bool isStartUpdating = false;
        /// <summary>
        /// Phase of the loading animation, cycled 1 → 2 → 3 → 1 by tmLoading_Tick.
        /// </summary>
        private int startus = 1;
        private List<string> tempReplacedFiles = new List<string>();//记录临时文件，用于异常回滚

        /// <summary>
        /// Client-side update record. Flags such as IsWaitUpdate and IsSkipWaitUpdate are changed
        /// on it and persisted with WinUtil.SaveXml.
        /// </summary>
        private UpdateInfo updateInfo { get; set; }
        /// <summary>
        /// 判断是否立即启动安装程序
        /// </summary>
        public bool isSetupUpdate { get; set; }
        /// <summary>
        /// 判断是否优先升级dlls动态库
        /// </summary>
        public bool isDLLUpdate { get; set; }
        /// <summary>
        /// 强制更新
        /// </summary>
        public bool IsMustUpdate { get; set; }

        /// <summary>
        /// 启动类型
        /// </summary>
        public string StartType { get; set; }

        public frmMain1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On first display, fills the window from the locally loaded client info and starts
        /// fetching server info in the background while tmLoading animates the log box. When
        /// fetching completes, the handler shows the server version, date and log from the setup or
        /// DLL section, as chosen by isSetupUpdate. A mandatory update hides the choice buttons,
        /// then either starts at once or asks before closing the running client; declining saves
        /// IsWaitUpdate and exits. A failure in the handler logs, records a postponed update
        /// through CommonUtil.WaitUpdate and ends the process.
        /// </summary>
        private void frmMain1_Shown(object sender, EventArgs e)
        {
            try
            {
                this.updateInfo=DownloadUtil.ClientUpdateInfo;
                // The background image file name from the client info is resolved against the
                // application's startup folder.
                this.plBackground.BackgroundImage = CommonUtil.GetImageFromFile(System.Windows.Forms.Application.StartupPath + "\\" + updateInfo.BackGroundImg);
                this.Text = updateInfo.UpdateProgrameName;
                this.plButtons.Visible = true;
                this.plProgress.Visible = false;
                this.lblUpdateTitle.Text = updateInfo.UpdateProgrameName;
                // isSetupUpdate selects which section of the client info supplies the current
                // version. The same flag later picks the server section, the download URL and what
                // CloseApp saves.
                if (isSetupUpdate)
                {
                    lblCurrentVerson.Text = updateInfo.SetupInfo.CurrentSetupVersion;
                }
                else
                {
                    lblCurrentVerson.Text = updateInfo.DLLInfo.CurrentDLLVersion;
                }
                // Server info is loaded by a ThreadHandler. Everything that depends on it runs in
                // the RunWorkerCompleted handler below, so the version labels stay empty and the
                // animation keeps running until then.
                ThreadHandler update = UpdateHandler.LoadingServerInfo();
                update.RunWorkerCompleted += (update_sender, update_e) =>
                {
                    try
                    {
                        // Stopping the timer here keeps tmLoading_Tick from overwriting the update
                        // log text set just below.
                        this.tmLoading.Enabled = false;
                        this.tmLoading.Stop();

                        // Re-read after loading, so later saves use whatever client info
                        // DownloadUtil now holds.
                        updateInfo = DownloadUtil.ClientUpdateInfo;
                        if (isSetupUpdate)
                        {
                            lblNewVerson.Text = DownloadUtil.ServerUpdateInfo.SetupInfo.SetupVersion;
                            lblNewPublishDate.Text = DownloadUtil.ServerUpdateInfo.SetupInfo.PublishDate;
                            // The server log carries literal backslash-r backslash-n sequences.
                            // Replacing them with a real CR LF gives the multi-line TextBox its
                            // line breaks, so "a\r\nb" written with escape characters shows as the
                            // two lines a and b.
                            txtUpDateLog.Text = DownloadUtil.ServerUpdateInfo.SetupInfo.SetupLog.Replace("\\r\\n", "\r\n");
                            // The server's mandatory flag overwrites any value the caller set on
                            // IsMustUpdate.
                            IsMustUpdate = DownloadUtil.ServerUpdateInfo.SetupInfo.IsMustSetup;
                            string downloadUrl = DownloadUtil.ServerUpdateInfo.SetupInfo.DowloadUrl;
                        }
                        else
                        {
                            lblNewVerson.Text = DownloadUtil.ServerUpdateInfo.DLLInfo.DLLVersion;
                            lblNewPublishDate.Text = DownloadUtil.ServerUpdateInfo.DLLInfo.PublishDate;
                            txtUpDateLog.Text = DownloadUtil.ServerUpdateInfo.DLLInfo.UpdateLog.Replace("\\r\\n", "\r\n");
                            IsMustUpdate = DownloadUtil.ServerUpdateInfo.DLLInfo.IsMustUpdate;
                            string downloadUrl = DownloadUtil.ServerUpdateInfo.DLLInfo.DowloadUrl;
                        }

                        // For a mandatory update the choice buttons are hidden, so the user cannot
                        // postpone from the button panel.
                        if (IsMustUpdate)
                        {
                            this.plButtons.Visible = false;
                            // With StartType "1" the client is closed and the update starts
                            // without any prompt.
                            if (StartType == "1")
                            {
                                WinUtil.KillCleintProgram(false);
                                StartUpdating();
                            }
                            else
                            {
                                // For other start types the user is asked only when the client
                                // program is running. If it is not running, the update starts
                                // straight away.
                                if (WinUtil.CheckCleintProgramProcess(updateInfo.ClientProgramName))
                                {
                                    string tmp = updateInfo.UpdateProgrameName.Replace("更新程序", "");//客户端更新程序的名称（为了美观）
                                    frmMessageBox msgBox = new frmMessageBox("升级提示", tmp + "程序有重要更新,点击“确定”，会关闭" + tmp + "程序自动更新，或点击“取消”下次进行更新", MBoxButtons.OKCancel);
                                    msgBox.ShowDialog(this);
                                    // The dialog's answer is read back from CommonUtil.IsConfirm
                                    // after ShowDialog returns. Every OK/Cancel prompt in this
                                    // form uses the same pattern.
                                    if (CommonUtil.IsConfirm)
                                    {
                                        WinUtil.KillCleintProgram(true);
                                        StartUpdating();
                                    }
                                    else
                                    {
                                        // Declining postpones the update: the wait flag is
                                        // persisted to the XML before the updater process ends.
                                        updateInfo.IsWaitUpdate = true;
                                        WinUtil.SaveXml(updateInfo);
                                        WinUtil.KillCurrentProcess();
                                    }
                                }
                                else
                                {
                                    WinUtil.KillCleintProgram(true);
                                    StartUpdating();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while applying the server info, including a missing
                        // section, shows a hint to check the network, logs the message, records a
                        // postponed update and ends the process.
                        string tmp = updateInfo.UpdateProgrameName;//客户端更新程序的名称（为了美观）
                        frmMessageBox msgBox = new frmMessageBox("升级提示", tmp + "获取服务器端信息出错，请检查当前网络");
                        msgBox.ShowDialog(this);
                        LogHelper.WriteUpdateLog(ex.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                        CommonUtil.WaitUpdate(updateInfo, StartType, System.Windows.Forms.Application.StartupPath, isSetupUpdate);
                        WinUtil.KillCurrentProcess();
                    }
                };
                this.lblCurrentUseVersoin.Focus();//设置获取焦点
            }
            catch (Exception ex)
            {
                // Failures before the background load is set up are only logged; the process then
                // ends without a message.
                LogHelper.WriteUpdateLog(ex.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                WinUtil.KillCurrentProcess();
            }
        }

        /// <summary>
        /// Fires every 400 ms while tmLoading is enabled, which it is from InitializeComponent on.
        /// Each tick rotates the placeholder text through two, three and one trailing dots.
        /// </summary>
        private void tmLoading_Tick(object sender, EventArgs e)
        {
            switch (startus)
            {
                case 1:
                    this.txtUpDateLog.Text = "数据加载中..";
                    startus = 2;
                    break;
                case 2:
                    this.txtUpDateLog.Text = "数据加载中...";
                    startus = 3;
                    break;
                case 3:
                    this.txtUpDateLog.Text = "数据加载中.";
                    startus = 1;
                    break;
            }
        }

        /// <summary>
        /// 关闭升级程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Unless StartType is "3", the HasClickWaitUpdate.txt marker is created in the
                // base directory before either branch below runs.
                if (StartType != "3")
                {
                    File.Create(AppDomain.CurrentDomain.BaseDirectory + "//HasClickWaitUpdate.txt").Close();//标记已经手动下载
                }
                // During an update, closing means cancelling. After confirmation the current stage
                // is rolled back, StartType is forced to "1" for CommonUtil.WaitUpdate, and the
                // process ends. Choosing Cancel in the dialog leaves the update running.
                if (isStartUpdating)
                {
                    string tmp = updateInfo.UpdateProgrameName.Replace("更新程序", "");//客户端更新程序的名称（为了美观）
                    frmMessageBox msgBox = new frmMessageBox("取消更新提示", tmp + "程序正在更新中，您确定要取消" + tmp + "程序更新吗？", MBoxButtons.OKCancel);
                    msgBox.ShowDialog(this);
                    if (CommonUtil.IsConfirm)
                    {
                        RoolBackAction();
                        StartType = "1";
                        CommonUtil.WaitUpdate(updateInfo, StartType, System.Windows.Forms.Application.StartupPath, isSetupUpdate);
                        WinUtil.KillCurrentProcess();
                    }
                }
                else
                {
                    // Outside an update, closing means postponing: the flags are saved with
                    // WinUtil.SaveXml before the process exits.
                    if (updateInfo != null)
                    {
                        // A second close while an update is already pending sets IsSkipWaitUpdate,
                        // but only for StartType "1"; other start types save the record unchanged.
                        if (updateInfo.IsWaitUpdate)
                        {
                            if (StartType == "1")
                            {
                                updateInfo.IsSkipWaitUpdate = true;
                            }
                        }
                        else
                        {
                            // A first postponement marks the update as pending and clears any skip
                            // flag. For setup updates it also stores the server setup version as
                            // LastTimeVersion.
                            updateInfo.IsWaitUpdate = true;
                            updateInfo.IsSkipWaitUpdate = false;
                            if (isSetupUpdate)
                            {
                                updateInfo.SetupInfo.LastTimeVersion = DownloadUtil.ServerUpdateInfo.SetupInfo.SetupVersion;
                            }
                        }
                        WinUtil.SaveXml(updateInfo);
                    }
                    // With StartType "1", the client executable named ClientProgramName + ".exe"
                    // in the startup folder is relaunched before the updater exits.
                    if (StartType == "1")
                    {
                        string clientPath = System.Windows.Forms.Application.StartupPath + "\\" + DownloadUtil.ClientUpdateInfo.ClientProgramName + ".exe";
                        WinUtil.StartCleintProgram(clientPath);
                    }
                    WinUtil.KillCurrentProcess();
                }
            }catch(Exception ex)
            {
                LogHelper.WriteUpdateLog(ex.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                WinUtil.KillCurrentProcess();
            }
        }

        /// <summary>
        /// 控制窗口拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblMoveForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Both points are in screen coordinates, so the offset stays correct while the
                // form moves under the cursor.
                mousePoint = Control.MousePosition;
                formPoint = this.Location;
            }
        }

        /// <summary>
        /// 控制窗口拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblMoveForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point current = Control.MousePosition;
                // Example: pressing at (100, 100) with the form at (50, 50), then moving to (130,
                // 110), places the form at (80, 60).
                this.Location = new Point(
                (current.X - mousePoint.X) + formPoint.X,
                (current.Y - mousePoint.Y) + formPoint.Y);
            }
        }

        /// <summary>
        /// Left empty because dragging stops by itself: MouseMove only moves the form while the
        /// left button is held.
        /// </summary>
        private void lblMoveForm_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 最小化窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Ends the process immediately, without saving update state or rolling anything back.
        /// </summary>
        private void extButton1_Click(object sender, EventArgs e)
        {
            WinUtil.KillCurrentProcess();
        }

        /// <summary>
        /// Closing the window any other way asks for confirmation. Cancel keeps the form open; OK
        /// goes through CloseApp("Canceled"), which rolls back the current stage, shows a
        /// stage-dependent message, relaunches the client and ends the process.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            frmMessageBox msgBox = new frmMessageBox("取消更新提示", "您确定要取消程序更新吗？", MBoxButtons.OKCancel);
            msgBox.ShowDialog(this);
            if (!CommonUtil.IsConfirm)
            {
                e.Cancel = true;
            }
            else
            {
                CloseApp("Canceled");
            }
        }

        /// <summary>
        /// Cancel during progress. After confirmation it rolls back the stage, saves the pending
        /// flag, records the postponement, deletes both temporary folders recursively and ends the
        /// process.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            frmMessageBox msgBox = new frmMessageBox("取消更新提示", "当前程序正在更新中，您确定要取消程序更新吗？", MBoxButtons.OKCancel);
            msgBox.ShowDialog(this);
            if (CommonUtil.IsConfirm)
            {
                File.Create(AppDomain.CurrentDomain.BaseDirectory + "//HasClickWaitUpdate.txt");//标记已经手动下载
                RoolBackAction();
                // This local shadows the updateInfo property and reads the shared client info
                // directly from DownloadUtil.
                UpdateInfo updateInfo = DownloadUtil.ClientUpdateInfo;

                updateInfo.IsWaitUpdate = true;
                WinUtil.SaveXml(updateInfo);
                CommonUtil.WaitUpdate(updateInfo, StartType, System.Windows.Forms.Application.StartupPath, isSetupUpdate);
                FileUtil.DirDelete(UpdateHandler.TempFolder, true);
                FileUtil.DirDelete(UpdateHandler.DllsTempFolder, true);
                WinUtil.KillCurrentProcess();
            }
        }

        /// <summary>
        /// Shapes the window before it is shown: SetWindowRegion clips it to rounded corners, and
        /// TransparentBackground paints the screen area behind it as the background. A failure here
        /// logs and ends the process.
        /// </summary>
        private void frmMain1_Load(object sender, EventArgs e)
        {
            LogHelper.WriteRunningLog("检测状态为:" + StartType + "运行Setup升级");
            try
            {
                SetWindowRegion();
                TransparentBackground(false);
            }
            catch(Exception ex)
            {
                LogHelper.WriteRunningLog("检测状态为:" + StartType + "运行Setup升级初始化出现了错误:" + ex.Message);
                LogHelper.WriteUpdateLog(ex.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                WinUtil.KillCurrentProcess();
            }
            this.lblCurrentUseVersoin.Focus();//设置获取焦点
        }

        /// <summary>
        /// Starts an update on request. When StartType is not "1" and the client is running, the
        /// user is asked first: OK continues, and Cancel records a postponed update, with the
        /// finally block ending the process even if WaitUpdate throws. With StartType "1", or when
        /// the client is not running, the update starts without asking.
        /// </summary>
        private void btnNowUpdate_Click(object sender, EventArgs e)
        {
            this.lblCurrentUseVersoin.Focus();//设置获取焦点
            try
            {
                bool isConfirm = false;
                if (StartType != "1")
                {
                    string clientProgramName = DownloadUtil.ClientUpdateInfo.ClientProgramName;
                    if (WinUtil.CheckCleintProgramProcess(clientProgramName))
                    {
                        LogHelper.WriteRunningLog("检测状态为:" + StartType + "并且客户端程序正在运行中");
                        string tmp = updateInfo.UpdateProgrameName.Replace("更新程序", "");//客户端更新程序的名称（为了美观）
                        frmMessageBox msgBox = new frmMessageBox("升级提示", tmp + "程序正在运行中，继续升级将自动关闭" + tmp + "程序，您确定升级吗？", MBoxButtons.OKCancel);
                        msgBox.ShowDialog(this);
                        isConfirm = CommonUtil.IsConfirm;
                        if (!isConfirm)
                        {
                            try
                            {
                                CommonUtil.WaitUpdate(updateInfo, StartType, System.Windows.Forms.Application.StartupPath, isSetupUpdate);
                            }
                            catch(Exception ex)
                            {
                                LogHelper.WriteUpdateLog(ex.Message, updateInfo.ClientProgramName);
                            }
                            finally
                            {
                                WinUtil.KillCurrentProcess();
                            }
                            
                        }
                    }
                    else
                    {
                        isConfirm = true;
                    }
                }
                else
                {
                    isConfirm = true;
                }
                // isConfirm is true here only when the update should proceed. The client is closed
                // before StartUpdating runs.
                if (isConfirm)
                {
                    WinUtil.KillCleintProgram(true);
                    StartUpdating();
                }
            }catch(Exception ex)
            {
                LogHelper.WriteUpdateLog(ex.Message, updateInfo.ClientProgramName);
                WinUtil.KillCurrentProcess();
            }
        }

        /// <summary>
        /// Postpones the update: it writes the marker file unless StartType is "3" and records the
        /// postponed update. The finally block ends the process whether or not that succeeded.
        /// </summary>
        private void btnWaitUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (StartType != "3")
                {
                    File.Create(AppDomain.CurrentDomain.BaseDirectory + "//HasClickWaitUpdate.txt");//标记已经手动下载
                }
                CommonUtil.WaitUpdate(updateInfo, StartType, System.Windows.Forms.Application.StartupPath, isSetupUpdate);
            }
            catch(Exception ex)
            {
                LogHelper.WriteUpdateLog(ex.Message, updateInfo.ClientProgramName);
            }
            finally
            {
                WinUtil.KillCurrentProcess();
            }
         }

     

        /// <summary>
        /// 升级确认
        /// </summary>
        private void ConfirmUpdating()
        {
            // Refuses to continue while the client is running and only shows a message.
            // btnNowUpdate_Click instead closes the client after asking.
            if (WinUtil.CheckCleintProgramProcess(DownloadUtil.ClientUpdateInfo.ClientProgramName))
            {
                frmMessageBox msgBox = new frmMessageBox("升级提示", "升级时会更新当前客户端程序关联的文件,请关闭客户端程序后再试");
                msgBox.ShowDialog(this);
                return;
            }
            this.plButtons.Visible = false;
            WinUtil.KillCleintProgram(true);
            this.StartUpdating();
        }

        /// <summary>
        /// 开始下载升级文件
        /// </summary>
        public void StartUpdating()
        {
            LogHelper.WriteRunningLog("检测状态为:" + StartType + "开始更新");
            isStartUpdating = true;
            string downloadUrl = "";
            // The package URL comes from the server's setup section or DLL section, matching
            // isSetupUpdate.
            if (isSetupUpdate)
            {
                downloadUrl = DownloadUtil.ServerUpdateInfo.SetupInfo.DowloadUrl;
            }
            else
            {
                downloadUrl = DownloadUtil.ServerUpdateInfo.DLLInfo.DowloadUrl;
            }
            
            // The designer places the progress panel below the visible client area. Moving it to
            // the button panel's position makes it appear where the buttons were.
            plProgress.Location = this.plButtons.Location;
            this.plButtons.Visible = false;
            this.plProgress.Visible = true;
            // Progress is drawn as the width of picCurrentProcess over a 300-pixel track and
            // labelled width / 3 percent. The download fills up to fullWidth: 200 px (66%) on its
            // own, or 150 px (50%) when a DLL download will follow.
            double widthPoint = 2;
            int fullWidth = 200;
            if (isSetupUpdate && isDLLUpdate)
            {
                fullWidth= 150;
                // 150 / 100.0 gives 1.5 pixels per download percent, so a complete download
                // reaches exactly 150 px.
                widthPoint=(fullWidth / (double)100);
            }
            try
            {
                ThreadHandler connect = UpdateHandler.TryToConnectServer(downloadUrl);
                connect.RunWorkerCompleted += (connect_sender, connect_e) =>
                {
                    if (connect_e.Error == null)
                    {
                        LogHelper.WriteRunningLog("检测状态为:" + StartType + " 服务器连接成功,准备正在下载更新文件");
                        lblUpdateStatus.Text = "服务器连接成功!";
                        //系统连接服务器成功后，开始下载升级文件
                        lblUpdateStatus.Text = "正在下载更新文件...";
                        progressValue = 1;//1:down 2:extract 3:update 0:ok
                        WebClient client = UpdateHandler.DownloadUpdateFile(downloadUrl);
                        client.DownloadProgressChanged += (download_progress_sender, download_progress_e) =>//文件下载进度
                        {
                            // Example with the defaults: 50% downloaded gives 50 × 2 = 100 px and
                            // a label of 33%. The width never exceeds fullWidth.
                            int width = (int)(download_progress_e.ProgressPercentage * widthPoint);
                            picCurrentProcess.Width = width > fullWidth ? fullWidth : width;
                            lblProcess.Text = (picCurrentProcess.Width / 3).ToString() + "%";
                        };

                        client.DownloadDataCompleted += (download_sender, download_e) =>//文件下载完成
                        {
                            if (download_e.Error == null)
                            {
                                LogHelper.WriteRunningLog("检测状态为:" + StartType + " 下载更新文件完成，准备解压");
                                lblUpdateStatus.Text = "解压下载的更新文件...";
                                // The percentage panel is shifted right 5 px for extraction, then
                                // 10 px left for file replacement, a net shift of 5 px left.
                                this.plPercent.Location = new Point(plPercent.Location.X + 5, plPercent.Location.Y);
                                //开一个线程保存文件
                                ThreadHandler save = new ThreadHandler();
                                // The downloaded bytes are written on a worker thread. The next
                                // stage starts only from its completion handler, after the stream
                                // has been flushed and closed.
                                save.DoWork += (sender, e) =>
                                {
                                    using (FileStream fs = new FileStream(UpdateHandler.TempFolder + "\\update.zip", FileMode.Create))
                                    {
                                        byte[] result = download_e.Result;
                                        fs.Write(result, 0, result.Length);
                                        fs.Flush();
                                    }
                                };
                                save.RunWorkerCompleted += (sender_ok, e_ok) =>
                                {
                                    if (e_ok.Error == null)
                                    {
                                        // Lets pending UI messages, such as progress repaints, be
                                        // processed before the next stage starts.
                                        Application.DoEvents();
                                        progressValue = 2;
                                        ThreadHandler extract = UpdateHandler.ExtractDownloadUpdateFile();
                                        extract.ProgressChanged += (extract_pc_sender, extract_pc_e) =>//文件解压进度
                                        {
                                            // The width is recomputed from fullWidth on each
                                            // report, not accumulated. Example: with fullWidth
                                            // 200, 60% extracted gives 260 px, which is 86% and
                                            // shown at the cap of 85%. With a DLL download
                                            // pending, 150 + 60 = 210 px gives 70%, shown as 67%.
                                            this.picCurrentProcess.Width = fullWidth+extract_pc_e.ProgressPercentage;
                                            int current = this.picCurrentProcess.Width / 3 > 85 ? 85 : this.picCurrentProcess.Width / 3;
                                            if (isSetupUpdate&&isDLLUpdate)
                                            {
                                                current = this.picCurrentProcess.Width / 3 > 67 ? 67 : this.picCurrentProcess.Width / 3;
                                            }
                                            lblProcess.Text = current.ToString() + "%";
                                        };
                                        extract.RunWorkerCompleted += (extract_sender, extract_e) =>
                                        {
                                            if (extract_e.Error == null)
                                            {
                                                LogHelper.WriteRunningLog("检测状态为:" + StartType + " 解压文件完成");
                                                Application.DoEvents();
                                                if (isSetupUpdate && isDLLUpdate)
                                                {
                                                    // Before files are replaced, the bar is reset to a
                                                    // fixed start: 200 px (66%) when a DLL download
                                                    // follows, otherwise 250 px (83%).
                                                    picCurrentProcess.Width = 200;
                                                }
                                                else
                                                {
                                                    picCurrentProcess.Width = 250;
                                                }
                                                lblUpdateStatus.Text = "正在更新文件...";
                                                this.plPercent.Location = new Point(plPercent.Location.X - 10, plPercent.Location.Y);
                                                progressValue = 3;
                                                ThreadHandler update = UpdateHandler.UpdateDownloadFile();
                                                update.ProgressChanged += (update_pc_sender, update_pc_e) =>//文件更新进度
                                                {
                                                    // Each report adds its percentage to the current
                                                    // width instead of setting it. Example: from 250 px,
                                                    // reports of 10 and then 20 give 260 px and 280 px,
                                                    // shown as 86% and 93%. The label stops at 100%, or
                                                    // at 85% when a DLL download follows.
                                                    this.picCurrentProcess.Width = this.picCurrentProcess.Width + update_pc_e.ProgressPercentage;
                                                    int current = this.picCurrentProcess.Width / 3;
                                                    current = current > 100 ? 100 : current;
                                                    if (isSetupUpdate && isDLLUpdate)
                                                    {
                                                        current = current > 85 ? 85 : current;
                                                    }
                                                    lblProcess.Text = current + "%";
                                                };
                                                
                                                update.RunWorkerCompleted += (update_sender, update_e) =>
                                                {
                                                    if (update_e.Error == null)
                                                    {
                                                        LogHelper.WriteRunningLog("检测状态为:" + StartType + " 更新文件完成");
                                                        Application.DoEvents();
                                                        // Reset before CloseApp, so its rollback does
                                                        // nothing and no error dialog appears once files
                                                        // have been replaced. A later failure in
                                                        // StartUpdatingForDlls likewise rolls back nothing
                                                        // and shows no message.
                                                        progressValue = 0;
                                                        if (isSetupUpdate && isDLLUpdate)
                                                        {
                                                            StartUpdatingForDlls();
                                                        }
                                                        else
                                                        {
                                                            lblProcess.Text = "100%";
                                                            // 300 px fills the whole picFullProcess track.
                                                            picCurrentProcess.Width = 300;
                                                            CloseApp("Updated");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        LogHelper.WriteRunningLog("检测状态为:" + StartType + " 更新文件出错：" + update_e.Error.Message);
                                                        LogHelper.WriteUpdateLog(update_e.Error.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                                                        CloseApp("Failed");
                                                    }
                                                };
                                                
                                            }
                                            else
                                            {
                                                LogHelper.WriteRunningLog("检测状态为:" + StartType + " 解压文件文件出错：" + extract_e.Error.Message);
                                                LogHelper.WriteUpdateLog(extract_e.Error.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                                                CloseApp("Failed");
                                            }
                                        };
                                    }
                                    else
                                    {
                                        LogHelper.WriteUpdateLog(e_ok.Error.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                                        CloseApp("Failed");
                                    }

                                };
                                save.RunWorkerAsync();
                            }
                            else
                            {
                                LogHelper.WriteRunningLog("检测状态为:" + StartType + " 下载更新文件出错：" + download_e.Error.Message);
                                LogHelper.WriteUpdateLog(download_e.Error.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                                CloseApp("Failed");
                            }
                        };
                    }
                    else
                    {
                        LogHelper.WriteRunningLog("检测状态为:" + StartType + " 服务器连接失败");
                        lblUpdateStatus.Text = "服务器连接失败!";
                        Thread.Sleep(300 * 1);
                        LogHelper.WriteUpdateLog(connect_e.Error.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                        CloseApp("Failed");
                    }
                };
            }
            catch (Exception ex)
            {
                LogHelper.WriteRunningLog("检测状态为:" + StartType + " 发生错误：" + ex.Message);
                LogHelper.WriteUpdateLog(ex.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                CloseApp("Failed");
                throw ex;
            }
        }

        /// <summary>
        /// dlls升级下载
        /// </summary>
        public void StartUpdatingForDlls()
        {
            
            string downloadUrl = DownloadUtil.ServerUpdateInfo.DLLInfo.DowloadUrl;
            double widthPoint = 0.5;
            try
            {
                WebClient client = UpdateHandler.DownloadUpdateFile(downloadUrl, UpdateHandler.DllsTempFolder);

                client.DownloadProgressChanged += (download_progress_sender, download_progress_e) =>//文件下载进度
                {
                    // The bar continues from 250 px, adding 0.5 px per download percent up to 300
                    // px. Example: 40% gives 20 + 250 = 270 px, shown as 90%; 100% gives exactly
                    // 300 px, shown as 100%.
                    int width = (int)(download_progress_e.ProgressPercentage * widthPoint)+250;
                    picCurrentProcess.Width = width > 300 ? 300 : width;
                    lblProcess.Text = (picCurrentProcess.Width / 3).ToString() + "%";
                };
                client.DownloadDataCompleted += (download_sender, download_e) =>//文件下载完成
                {
                    if (download_e.Error == null)
                    {
                        // The file is written inside the download completion callback, not on a
                        // worker as in StartUpdating.
                        using (FileStream fs = new FileStream(UpdateHandler.DllsTempFolder + "\\update.zip", FileMode.Create))
                        {
                            byte[] result = download_e.Result;
                            fs.Write(result, 0, result.Length);
                            fs.Flush();
                            //完成文件更新后
                            CloseApp("Updated");
                        }
                    }
                    else
                    {

                        LogHelper.WriteUpdateLog(download_e.Error.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                        CloseApp("Failed");
                    }
                };

            }
            catch (Exception ex)
            {
                LogHelper.WriteUpdateLog(ex.Message, DownloadUtil.ClientUpdateInfo.ClientProgramName);
                CloseApp("Failed");
                throw ex;
            }
        }

        /// <summary>
        /// 关闭升级程序
        /// </summary>
        /// <param name="ArgStr"></param>
        private void CloseApp(string ArgStr)
        {
            // Ends every update path. It calls RoolBackAction first and saves version info when
            // ArgStr is "Updated". It shows a stage-based error when progressValue is not 0, then
            // launches either the setup program or the client before ending the process.
            LogHelper.WriteRunningLog("检测状态为:" + StartType + " 准备关闭更新程序，状态为：" + ArgStr);
            RoolBackAction();
            if (ArgStr == "Updated")
            {
                //保存最后一次升级的版本信息
                UpdateInfo updateInfo = DownloadUtil.ClientUpdateInfo;
                // The fallback file is ClientUpdateInfo.xml in the startup folder, read with
                // XmlSerializer as an UpdateInfo.
                if (updateInfo == null)//当 DownloadUtil.ClientUpdateInfo 对象为null时加载XML文件信息
                {
                    string fileName = System.Windows.Forms.Application.StartupPath + "\\ClientUpdateInfo.xml";
                    updateInfo = new UpdateInfo();
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(UpdateInfo));
                        updateInfo = xs.Deserialize(sr) as UpdateInfo;
                        sr.Close();
                    }
                }
                // Nothing is saved unless both the client info and the server info are available.
                if (updateInfo != null && DownloadUtil.ServerUpdateInfo != null)
                {
                    if (isSetupUpdate)
                    {
                        // For a setup update, the new version is only noted as LastTimeVersion,
                        // and IsWaitUpdate is set to true rather than cleared. IsUpdateDLL marks
                        // the DLL package downloaded in the combined flow.
                        updateInfo.SetupInfo.LastTimeVersion = DownloadUtil.ServerUpdateInfo.SetupInfo.SetupVersion;
                        if (isDLLUpdate)
                        {
                            updateInfo.DLLInfo.IsUpdateDLL = true;
                        }
                        updateInfo.IsWaitUpdate = true;
                    }
                    else
                    {
                        // For a DLL update, the server version becomes the current version, any
                        // skipped version is cleared, a date text is stored and the pending flags
                        // are cleared.
                        updateInfo.DLLInfo.CurrentDLLVersion = DownloadUtil.ServerUpdateInfo.DLLInfo.DLLVersion;
                        updateInfo.DLLInfo.SkipVersion = "";
                        updateInfo.DLLInfo.UpdateDate = "上次更新于" + DateTime.Now.ToShortDateString();
                        updateInfo.DLLInfo.IsUpdateDLL = false;
                        updateInfo.IsWaitUpdate = false;
                    }
                    WinUtil.SaveXml(updateInfo);
                    
                }

            }
            // The message depends on the stage: 1 means the download failed, 2 or 3 means
            // extraction or file replacement failed, and 0 shows nothing. On success progressValue
            // is already 0, so no dialog appears.
            string value=string.Empty;
            switch (progressValue)
            {
                case 1:
                    value = "下载更新文件出错,请检查网络";
                    break;
                case 2:
                case 3:
                    value = "安装更新失败,请稍后再试";
                    break;
                case 0:
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(value))
            {
                frmMessageBox msgbox = new frmMessageBox("安装更新提示", value);
                msgbox.ShowDialog(this);
            }
            // Only a successful setup update starts the setup file named by the server, taken from
            // the startup folder and opened through the shell. Every other outcome, including
            // cancel and failure, relaunches the client.
            if (isSetupUpdate && ArgStr == "Updated")
            {
                //启动安装程序
                string setupFile = System.Windows.Forms.Application.StartupPath + "\\" + DownloadUtil.ServerUpdateInfo.SetupInfo.SetupFileName;
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = setupFile;
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                }
            }
            else
            {
                if (StartType != "3")
                {
                    File.Create(AppDomain.CurrentDomain.BaseDirectory + "//HasClickWaitUpdate.txt");
                }
                WinUtil.StartCleintProgram();
            }
            WinUtil.KillCurrentProcess();
        }

        /// <summary>
        /// 回滚操作
        /// </summary>
        private void RoolBackAction()
        {
            // Undoes only the stage recorded in progressValue. Stage 1 deletes the downloaded zip,
            // stage 2 deletes the extracted TempUpdateFolder, and stage 3 moves TempBakFolder back
            // into the startup folder. Stage 0 does nothing, and any exception is swallowed so
            // that closing continues.
            try
            {
                switch(progressValue)
                {
                    case 1:
                        //删除 下载的update.zip
                        if(Directory.Exists(UpdateHandler.TempFolder))
                        FileUtil.FileDelete(UpdateHandler.TempFolder + "\\update.zip");
                        break;
                    case 2:
                        //删除 目录TempUpdate
                        if (Directory.Exists(UpdateHandler.TempUpdateFolder))
                            FileUtil.DirDelete(UpdateHandler.TempUpdateFolder,true);
                        break;
                    case 3:
                        //还原文件目录                        
                        if (Directory.Exists(UpdateHandler.TempBakFolder))
                            FileUtil.DirMove(UpdateHandler.TempBakFolder, System.Windows.Forms.Application.StartupPath,false,null);
                        break;
                }
            }catch
            {
            }
        }

        /// <summary>
        /// 设置圆角窗体区域
        /// </summary>
        public void SetWindowRegion()
        {  
            // Clips the window to a rounded rectangle the size of the form, so the square corners
            // of the borderless window are not drawn.
            System.Drawing.Drawing2D.GraphicsPath FormPath;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            FormPath = GetRoundedRectPath(rect, 14);
            this.Region = new Region(FormPath); //根据路径转成区域并返回
        }   

        /// <summary>
        /// Builds the outline from four quarter arcs, one per corner, going clockwise from
        /// top-left. CloseFigure joins them with straight edges.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // The arc box is radius pixels wide, so the value passed acts as the corner's
            // diameter: 14 gives corners of 7-pixel radius.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // top left arc    
            path.AddArc(arcRect, 180, 90);

            // top right arc    
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            // bottom right arc    
            arcRect.Y = rect.Bottom - diameter-2;
            path.AddArc(arcRect, 0, 90);

            // bottom left arc   
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            path.CloseFigure();
            return path;
        }

        //窗体透明
        private void TransparentBackground(bool fullTransparent)
        {
            // Hides the form and copies the screen area it covers into a bitmap of the same size.
            // That bitmap becomes the form background, and then the form is made visible again.
            this.Opacity = 0;
            Bitmap backImage = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(backImage);
            g.CopyFromScreen(this.Left, this.Top, 0, 0, new Size(this.Width, this.Height));
            this.BackgroundImage = backImage;
            this.Opacity = 100;
            GC.Collect();
        }
    }

    partial class frmMain1
    {
        /// <summary>
        /// Holds components created with this container, here tmLoading, so that Dispose releases
        /// them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. plProgress starts at y = 389, below the 371-pixel client area, until
        /// StartUpdating moves it. picFullProcess is the 300 px track, and picCurrentProcess starts
        /// at 0 px. tmLoading is enabled at 400 ms, so the animation runs from construction.
        /// btnNoLongerUpdate is hidden at the same spot as btnWaitUpdate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain1));
            this.plBackground = new System.Windows.Forms.Panel();
            this.lblUpdateTitle = new System.Windows.Forms.Label();
            this.btnMinimize = new ExtButton();
            this.btnClose = new ExtButton();
            this.lblMoveForm = new System.Windows.Forms.Label();
            this.txtUpDateLog = new System.Windows.Forms.TextBox();
            this.plButtons = new System.Windows.Forms.Panel();
            this.btnWaitUpdate = new ExtButton();
            this.btnNoLongerUpdate = new ExtButton();
            this.btnNowUpdate = new ExtButton();
            this.label1 = new System.Windows.Forms.Label();
            this.lblNewPublishDate = new System.Windows.Forms.Label();
            this.lblCurrentUseVersoin = new System.Windows.Forms.Label();
            this.plProgress = new System.Windows.Forms.Panel();
            this.plPercent = new System.Windows.Forms.Panel();
            this.lblProcess = new System.Windows.Forms.Label();
            this.picCurrentProcess = new System.Windows.Forms.PictureBox();
            this.picFullProcess = new System.Windows.Forms.PictureBox();
            this.btnCancel = new ExtButton();
            this.lblUpdateStatus = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblCurrentVerson = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblNewVerson = new System.Windows.Forms.Label();
            this.tmLoading = new System.Windows.Forms.Timer(this.components);
            this.plBackground.SuspendLayout();
            this.plButtons.SuspendLayout();
            this.plProgress.SuspendLayout();
            this.plPercent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCurrentProcess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFullProcess)).BeginInit();
            this.SuspendLayout();
            // 
            // plBackground
            // 
			this.plBackground.BackColor = System.Drawing.Color.Transparent;
            this.plBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.plBackground.Controls.Add(this.lblUpdateTitle);
            this.plBackground.Controls.Add(this.btnMinimize);
            this.plBackground.Controls.Add(this.btnClose);
            this.plBackground.Controls.Add(this.lblMoveForm);
            this.plBackground.Controls.Add(this.txtUpDateLog);
            this.plBackground.Controls.Add(this.plButtons);
            this.plBackground.Controls.Add(this.label1);
            this.plBackground.Controls.Add(this.lblNewPublishDate);
            this.plBackground.Controls.Add(this.lblCurrentUseVersoin);
            this.plBackground.Controls.Add(this.plProgress);
            this.plBackground.Controls.Add(this.label5);
            this.plBackground.Controls.Add(this.lblCurrentVerson);
            this.plBackground.Controls.Add(this.label4);
            this.plBackground.Controls.Add(this.lblNewVerson);
            this.plBackground.Location = new System.Drawing.Point(-2, 0);
            this.plBackground.Name = "plBackground";
            this.plBackground.Size = new System.Drawing.Size(584, 366);
            this.plBackground.TabIndex = 0;
            // 
            // lblUpdateTitle
            // 
            this.lblUpdateTitle.AutoSize = true;
            this.lblUpdateTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblUpdateTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUpdateTitle.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblUpdateTitle.Location = new System.Drawing.Point(16, 15);
            this.lblUpdateTitle.Name = "lblUpdateTitle";
            this.lblUpdateTitle.Size = new System.Drawing.Size(77, 12);
            this.lblUpdateTitle.TabIndex = 37;
            this.lblUpdateTitle.Text = "升级版本提醒";
            // 
            // btnMinimize
            // 
            this.btnMinimize.BackColor = System.Drawing.Color.Transparent;
            this.btnMinimize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMinimize.BackgroundImage")));
            this.btnMinimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMinimize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMinimize.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnMinimize.DefaultImage")));
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimize.Location = new System.Drawing.Point(515, 9);
            this.btnMinimize.MouseDownImange = ((System.Drawing.Image)(resources.GetObject("btnMinimize.MouseDownImange")));
            this.btnMinimize.MouseEnterImange = ((System.Drawing.Image)(resources.GetObject("btnMinimize.MouseEnterImange")));
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(27, 17);
            this.btnMinimize.TabIndex = 36;
            this.btnMinimize.UseVisualStyleBackColor = false;
            this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnClose.DefaultImage")));
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(542, 9);
            this.btnClose.MouseDownImange = ((System.Drawing.Image)(resources.GetObject("btnClose.MouseDownImange")));
            this.btnClose.MouseEnterImange = ((System.Drawing.Image)(resources.GetObject("btnClose.MouseEnterImange")));
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(27, 17);
            this.btnClose.TabIndex = 35;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMoveForm
            // 
            this.lblMoveForm.BackColor = System.Drawing.Color.Transparent;
            this.lblMoveForm.Cursor = System.Windows.Forms.Cursors.NoMove2D;
            this.lblMoveForm.Location = new System.Drawing.Point(5, 7);
            this.lblMoveForm.Name = "lblMoveForm";
            this.lblMoveForm.Size = new System.Drawing.Size(571, 24);
            this.lblMoveForm.TabIndex = 34;
            this.lblMoveForm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMoveForm_MouseDown);
            this.lblMoveForm.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblMoveForm_MouseMove);
            this.lblMoveForm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblMoveForm_MouseUp);
            // 
            // txtUpDateLog
            // 
            this.txtUpDateLog.BackColor = System.Drawing.Color.White;
            this.txtUpDateLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtUpDateLog.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtUpDateLog.Location = new System.Drawing.Point(193, 146);
            this.txtUpDateLog.Multiline = true;
            this.txtUpDateLog.Name = "txtUpDateLog";
            this.txtUpDateLog.ReadOnly = true;
            this.txtUpDateLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUpDateLog.Size = new System.Drawing.Size(365, 157);
            this.txtUpDateLog.TabIndex = 33;
            // 
            // plButtons
            // 
            this.plButtons.Controls.Add(this.btnWaitUpdate);
            this.plButtons.Controls.Add(this.btnNoLongerUpdate);
            this.plButtons.Controls.Add(this.btnNowUpdate);
            this.plButtons.Location = new System.Drawing.Point(8, 324);
            this.plButtons.Name = "plButtons";
            this.plButtons.Size = new System.Drawing.Size(556, 35);
            this.plButtons.TabIndex = 31;
            // 
            // btnWaitUpdate
            // 
            this.btnWaitUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btnWaitUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnWaitUpdate.BackgroundImage")));
            this.btnWaitUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnWaitUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnWaitUpdate.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnWaitUpdate.DefaultImage")));
            this.btnWaitUpdate.FlatAppearance.BorderSize = 0;
            this.btnWaitUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnWaitUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnWaitUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWaitUpdate.Location = new System.Drawing.Point(10, 5);
            this.btnWaitUpdate.MouseDownImange = ((System.Drawing.Image)(resources.GetObject("btnWaitUpdate.MouseDownImange")));
            this.btnWaitUpdate.MouseEnterImange = ((System.Drawing.Image)(resources.GetObject("btnWaitUpdate.MouseEnterImange")));
            this.btnWaitUpdate.Name = "btnWaitUpdate";
            this.btnWaitUpdate.Size = new System.Drawing.Size(75, 25);
            this.btnWaitUpdate.TabIndex = 18;
            this.btnWaitUpdate.Text = "以后再说";
            this.btnWaitUpdate.UseVisualStyleBackColor = false;
            this.btnWaitUpdate.Click += new System.EventHandler(this.btnWaitUpdate_Click);
            // 
            // btnNoLongerUpdate
            // 
            this.btnNoLongerUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btnNoLongerUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNoLongerUpdate.BackgroundImage")));
            this.btnNoLongerUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNoLongerUpdate.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnNoLongerUpdate.DefaultImage")));
            this.btnNoLongerUpdate.FlatAppearance.BorderSize = 0;
            this.btnNoLongerUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNoLongerUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNoLongerUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNoLongerUpdate.Location = new System.Drawing.Point(10, 5);
            this.btnNoLongerUpdate.MouseDownImange = ((System.Drawing.Image)(resources.GetObject("btnNoLongerUpdate.MouseDownImange")));
            this.btnNoLongerUpdate.MouseEnterImange = ((System.Drawing.Image)(resources.GetObject("btnNoLongerUpdate.MouseEnterImange")));
            this.btnNoLongerUpdate.Name = "btnNoLongerUpdate";
            this.btnNoLongerUpdate.Size = new System.Drawing.Size(75, 25);
            this.btnNoLongerUpdate.TabIndex = 18;
            this.btnNoLongerUpdate.Text = "不再提醒";
            this.btnNoLongerUpdate.UseVisualStyleBackColor = false;
            this.btnNoLongerUpdate.Visible = false;
            // 
            // btnNowUpdate
            // 
            this.btnNowUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btnNowUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNowUpdate.BackgroundImage")));
            this.btnNowUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNowUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNowUpdate.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnNowUpdate.DefaultImage")));
            this.btnNowUpdate.FlatAppearance.BorderSize = 0;
            this.btnNowUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNowUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNowUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNowUpdate.Location = new System.Drawing.Point(478, 5);
            this.btnNowUpdate.MouseDownImange = ((System.Drawing.Image)(resources.GetObject("btnNowUpdate.MouseDownImange")));
            this.btnNowUpdate.MouseEnterImange = ((System.Drawing.Image)(resources.GetObject("btnNowUpdate.MouseEnterImange")));
            this.btnNowUpdate.Name = "btnNowUpdate";
            this.btnNowUpdate.Size = new System.Drawing.Size(75, 25);
            this.btnNowUpdate.TabIndex = 18;
            this.btnNowUpdate.UseVisualStyleBackColor = false;
            this.btnNowUpdate.Click += new System.EventHandler(this.btnNowUpdate_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(180, 110);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(381, 18);
            this.label1.TabIndex = 30;
            this.label1.Text = "功能，建议您对此软件进行立即升级！以下最新版本的主要更新内容：";
            // 
            // lblNewPublishDate
            // 
            this.lblNewPublishDate.AutoSize = true;
            this.lblNewPublishDate.BackColor = System.Drawing.Color.Transparent;
            this.lblNewPublishDate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewPublishDate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblNewPublishDate.Location = new System.Drawing.Point(353, 68);
            this.lblNewPublishDate.Name = "lblNewPublishDate";
            this.lblNewPublishDate.Size = new System.Drawing.Size(0, 12);
            this.lblNewPublishDate.TabIndex = 25;
            // 
            // lblCurrentUseVersoin
            // 
            this.lblCurrentUseVersoin.AutoSize = true;
            this.lblCurrentUseVersoin.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentUseVersoin.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCurrentUseVersoin.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCurrentUseVersoin.Location = new System.Drawing.Point(180, 42);
            this.lblCurrentUseVersoin.Name = "lblCurrentUseVersoin";
            this.lblCurrentUseVersoin.Size = new System.Drawing.Size(89, 12);
            this.lblCurrentUseVersoin.TabIndex = 24;
            this.lblCurrentUseVersoin.Text = "当前使用版本：";
            // 
            // plProgress
            // 
            this.plProgress.Controls.Add(this.plPercent);
            this.plProgress.Controls.Add(this.btnCancel);
            this.plProgress.Controls.Add(this.lblUpdateStatus);
            this.plProgress.Location = new System.Drawing.Point(18, 389);
            this.plProgress.Name = "plProgress";
            this.plProgress.Size = new System.Drawing.Size(566, 33);
            this.plProgress.TabIndex = 32;
            // 
            // plPercent
            // 
            this.plPercent.Controls.Add(this.lblProcess);
            this.plPercent.Controls.Add(this.picCurrentProcess);
            this.plPercent.Controls.Add(this.picFullProcess);
            this.plPercent.Location = new System.Drawing.Point(120, 6);
            this.plPercent.Name = "plPercent";
            this.plPercent.Size = new System.Drawing.Size(365, 22);
            this.plPercent.TabIndex = 20;
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProcess.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblProcess.Location = new System.Drawing.Point(312, 5);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(0, 14);
            this.lblProcess.TabIndex = 22;
            // 
            // picCurrentProcess
            // 
            this.picCurrentProcess.Image = global::DrabeNex.ClientUpdate.Properties.Resources.进度条1;
            this.picCurrentProcess.Location = new System.Drawing.Point(2, 4);
            this.picCurrentProcess.Name = "picCurrentProcess";
            this.picCurrentProcess.Size = new System.Drawing.Size(0, 14);
            this.picCurrentProcess.TabIndex = 19;
            this.picCurrentProcess.TabStop = false;
            // 
            // picFullProcess
            // 
            this.picFullProcess.Image = global::DrabeNex.ClientUpdate.Properties.Resources.进度条2;
            this.picFullProcess.Location = new System.Drawing.Point(2, 4);
            this.picFullProcess.Name = "picFullProcess";
            this.picFullProcess.Size = new System.Drawing.Size(300, 14);
            this.picFullProcess.TabIndex = 21;
            this.picFullProcess.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCancel.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.DefaultImage")));
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(497, 6);
            this.btnCancel.MouseDownImange = ((System.Drawing.Image)(resources.GetObject("btnCancel.MouseDownImange")));
            this.btnCancel.MouseEnterImange = ((System.Drawing.Image)(resources.GetObject("btnCancel.MouseEnterImange")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(57, 24);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblUpdateStatus
            // 
            this.lblUpdateStatus.AutoSize = true;
            this.lblUpdateStatus.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUpdateStatus.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblUpdateStatus.Location = new System.Drawing.Point(5, 12);
            this.lblUpdateStatus.Name = "lblUpdateStatus";
            this.lblUpdateStatus.Size = new System.Drawing.Size(119, 12);
            this.lblUpdateStatus.TabIndex = 15;
            this.lblUpdateStatus.Text = "正在下载安装文件...";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label5.Location = new System.Drawing.Point(180, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(384, 18);
            this.label5.TabIndex = 29;
            this.label5.Text = "系统检测到有新版本可供下载安装，为了能获得更加稳定和更多升级的";
            // 
            // lblCurrentVerson
            // 
            this.lblCurrentVerson.AutoSize = true;
            this.lblCurrentVerson.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentVerson.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCurrentVerson.Location = new System.Drawing.Point(266, 40);
            this.lblCurrentVerson.Name = "lblCurrentVerson";
            this.lblCurrentVerson.Size = new System.Drawing.Size(0, 14);
            this.lblCurrentVerson.TabIndex = 26;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label4.Location = new System.Drawing.Point(180, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 28;
            this.label4.Text = "官方最新版本：";
            // 
            // lblNewVerson
            // 
            this.lblNewVerson.AutoSize = true;
            this.lblNewVerson.BackColor = System.Drawing.Color.Transparent;
            this.lblNewVerson.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewVerson.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblNewVerson.Location = new System.Drawing.Point(266, 66);
            this.lblNewVerson.Name = "lblNewVerson";
            this.lblNewVerson.Size = new System.Drawing.Size(0, 14);
            this.lblNewVerson.TabIndex = 27;
            // 
            // tmLoading
            // 
            this.tmLoading.Enabled = true;
            this.tmLoading.Interval = 400;
            this.tmLoading.Tick += new System.EventHandler(this.tmLoading_Tick);
            // 
            // frmMain1
            // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(581, 371);
            this.Controls.Add(this.plBackground);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain1";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain1_Load);
            this.Shown += new System.EventHandler(this.frmMain1_Shown);
            this.plBackground.ResumeLayout(false);
            this.plBackground.PerformLayout();
            this.plButtons.ResumeLayout(false);
            this.plProgress.ResumeLayout(false);
            this.plProgress.PerformLayout();
            this.plPercent.ResumeLayout(false);
            this.plPercent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCurrentProcess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFullProcess)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel plBackground;
        private System.Windows.Forms.Label lblUpdateTitle;
        private ExtButton btnMinimize;
        private ExtButton btnClose;
        private System.Windows.Forms.Label lblMoveForm;
        private System.Windows.Forms.TextBox txtUpDateLog;
        private System.Windows.Forms.Panel plButtons;
        private ExtButton btnWaitUpdate;
        private ExtButton btnNoLongerUpdate;
        private ExtButton btnNowUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblNewPublishDate;
        private System.Windows.Forms.Label lblCurrentUseVersoin;
        private System.Windows.Forms.Panel plProgress;
        private System.Windows.Forms.Panel plPercent;
        private System.Windows.Forms.Label lblProcess;
        /// <summary>
        /// The width of this picture is the progress value: 0 to 300 px over the picFullProcess
        /// track, shown as width / 3 percent.
        /// </summary>
        private System.Windows.Forms.PictureBox picCurrentProcess;
        private System.Windows.Forms.PictureBox picFullProcess;
        private ExtButton btnCancel;
        private System.Windows.Forms.Label lblUpdateStatus;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblCurrentVerson;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblNewVerson;
        /// <summary>
        /// Enabled from construction and stopped once the server info has been loaded.
        /// </summary>
        private System.Windows.Forms.Timer tmLoading;
    }
}
