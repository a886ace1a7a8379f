/*
 * Implements the updater window, which checks for a newer version and, when one exists, downloads
 * and installs it. On load, a background thread asks DataHelper for the latest version data and
 * compares it with the installed version. Depending on the result it reports that the software is
 * up to date, starts the update at once, or shows the prompt panel. The update runs on a second
 * background thread in a fixed order: run the pre-update commands, clear the temp folder, download
 * each zip with progress and extract it, move the extracted tree into the startup folder, run the
 * post-update commands, send an optional notice, save the new version and exit. Worker threads
 * touch controls only through the Set* methods, which marshal onto the UI thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Aliyun.OSS;
using ICSharpCode.SharpZipLib.Zip;

using Zalnetor.Upgrader.Core;
using Zalnetor.Upgrader.Command;
using Zalnetor.Upgrader.Common;
using Zalnetor.Upgrader.Data;
using Zalnetor.Upgrader.Entity;


namespace Zalnetor.Upgrader
{
    public class MainForm : Form
    {
        
        private static log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Parsed when the form is constructed; the Version constructor throws if the stored
        /// version string is malformed.
        /// </summary>
        private System.Version softVersion = new Version(Main.Soft_info.SoftVersion);
        private System.Version newestVersion;

        /// <summary>
        /// Byte total of every upgrade file, used as the denominator of the overall progress bar.
        /// </summary>
        private long AllFileSize = 0;

        /// <summary>
        /// Bytes of the files already finished, added in whole-file steps after each download
        /// completes.
        /// </summary>
        private long AllFileCurrent = 0;
        private long FileSize = 0;
        /// <summary>
        /// Bytes of the current file received so far; the OSS progress callback writes it on the
        /// worker thread.
        /// </summary>
        private long FileCurrent = 0;

        private string FileName = "";

        /// <summary>
        /// When true, a newer version is installed without showing the prompt, the same as when the
        /// stored AutoUpdate setting is on.
        /// </summary>
        public static bool AutoStart = false;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ProgressBar progressFile;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblCurrentVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblNewVersion;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtSummary;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel pnlThird;
        private System.Windows.Forms.Panel pnlSecond;
        private System.Windows.Forms.ImageButton btnUpdate;
        private System.Windows.Forms.ImageButton btnExit;
        private System.Windows.Forms.Panel pnlFirst;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar progressAll;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblFileProgress;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.LinkLabel linkZalnetor;
        private System.Windows.Forms.Panel pnlFooter;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The version check runs on a background thread so the network call does not freeze the
        /// form; IsBackground lets the process end if the window closes mid-check.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Text = Main.Soft_info.SoftName + "升级";
            lblTitle.Text = this.Text;

            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(CheckVersion));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Shows the panel whose name matches and hides the other two, so "First" (messages),
        /// "Second" (prompt) and "Third" (progress) are mutually exclusive; any other name hides
        /// all three.
        /// </summary>
        private void SetPanel(string name)
        {
            // Invoke blocks the calling worker until the UI thread has run the update, so panel
            // changes happen in call order.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => {
                    this.SetPanel(name);
                }));
            }
            else
            {
                pnlThird.Visible = (name == "Third");
                pnlSecond.Visible = (name == "Second");
                pnlFirst.Visible = (name == "First");
            }
        }

        private void SetMessage(string msg)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => {
                    this.SetMessage(msg);
                }));
            }
            else
                lblMessage.Text = msg;
        }

        private void SetNewVersion(string version)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    this.SetNewVersion(version);
                }));
            }
            else
                lblNewVersion.Text = version;
        }

        private void SetSummary(string Summary)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => {
                    this.SetSummary(Summary);
                }));
            }
            else
                txtSummary.Text = Summary;
        }

        private void SetCurrentVersion(string CurrentVersion)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => {
                    this.SetCurrentVersion(CurrentVersion);
                }));
            }
            else
                lblCurrentVersion.Text = CurrentVersion;
        }

        /// <summary>
        /// Runs on the background thread and ends in exactly one state: an error message, an
        /// up-to-date message, a started update, or the prompt panel.
        /// </summary>
        private void CheckVersion()
        {
            this.SetPanel("First");

            this.SetCurrentVersion(Main.Soft_info.SoftVersion);

            // Without a software code the server cannot be queried, so the check stops here.
            if (string.IsNullOrEmpty(Main.Soft_info.SoftCode))
            {
                this.SetMessage("获取软件代码出错，升级终止");
                return;
            }

            try
            {
                DataHelper.Instance.getVersion();
                this.SetNewVersion(DataHelper.Instance.LastVersionData.Last_version);
                this.SetSummary(DataHelper.Instance.LastVersionData.Last_version_description);
            }
            catch (ApiException ex)
            {
                this.SetMessage(ex.Message);
                return;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                SetMessage("获取新版本号出错，请稍后重试！");
                return;
            }

            // The server string must parse as a Version before it can be compared; for example
            // "abc" fails here and only a message is shown.
            if (!Version.TryParse(DataHelper.Instance.LastVersionData.Last_version, out newestVersion))
            {
                this.SetMessage("获取新版本号出错，请稍后重试！");
                return;
            }

            if (softVersion >= newestVersion)
            {
                this.SetMessage("您的软件已经是最新版，无需升级！");
            }
            else if (Main.Soft_info.AutoUpdate || AutoStart)
            {
                this.StartUpdate();
            }
            else
            {
                this.SetPanel("Second");
            }
        }

        /// <summary>
        /// Redraws both progress rows from the shared counters; for example 3 MB done of 12 MB
        /// gives progressAll = 3/12*100 = 25.
        /// </summary>
        private void SetStatus()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    this.SetStatus();
                }));
            }
            else
            {
                lblFileName.Text = FileName;

                long current = AllFileCurrent + FileCurrent;
                // Before any byte arrives only the total size is shown and the bar is set to zero.
                if (current == 0)
                {
                    lblProgress.Text = "(" + Utils.FormatBytes(AllFileSize) + ")";
                    progressAll.Value = 0;
                }
                else
                {
                    lblProgress.Text = "(" + Utils.FormatBytes(current) + "/" + Utils.FormatBytes(AllFileSize) + ")";
                    progressAll.Value = Convert.ToInt32((decimal)current / Convert.ToDecimal(AllFileSize) * 100);
                }

                if (FileCurrent == 0)
                {
                    lblFileProgress.Text = "(" + Utils.FormatBytes(FileSize) + ")";
                    progressFile.Value = 0;
                }
                else
                {
                    lblFileProgress.Text = "(" + Utils.FormatBytes(FileCurrent) + "/" + Utils.FormatBytes(FileSize) + ")";
                    progressFile.Value = Convert.ToInt32((decimal)FileCurrent / Convert.ToDecimal(FileSize) * 100);
                }
            }
        }

        /// <summary>
        /// Parses the command list and runs the commands in order; a null or empty list does
        /// nothing, and an exception from one command skips the rest and reaches the caller.
        /// </summary>
        private void executeCommands(string cmdList)
        {
            if (string.IsNullOrEmpty(cmdList)) return;

            List<BaseCommand> commands = CommandFactory.CreateCommands(cmdList);

            foreach (BaseCommand cmd in commands)
            {
                cmd.Execute();
            }
        }

        /// <summary>
        /// Update sequence on its own thread; each failing stage logs the error, returns to the
        /// message panel and stops, so later stages never run on partial results.
        /// </summary>
        private void start()
        {
            this.SetPanel("Third");

            try
            {
                executeCommands(DataHelper.Instance.LastVersionData.Before_commands);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.SetPanel("First");
                this.SetMessage("出错未知错误！");
                return;
            }

            // The trailing backslash matters: the updater path below is built by plain
            // concatenation with this string.
            string UpDir = System.IO.Path.Combine(System.Windows.Forms.Application.UserAppDataPath, "UploadFiles\\");
            try
            {
                // The folder is removed first so that only files from this download are moved into
                // the install folder.
                if (System.IO.Directory.Exists(UpDir))
                    System.IO.Directory.Delete(UpDir, true);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.SetPanel("First");
                this.SetMessage("无法清空临时目录【" + UpDir + "】，请手动删除！");
                MessageBox.Show("无法清空临时目录【" + UpDir + "】，请手动删除！");
                return;
            }

            // The overall total is the sum of the declared lengths, not of the bytes actually
            // received.
            this.AllFileSize = DataHelper.Instance.LastVersionData.Upgrade_files.Sum(a => a.length);
            this.AllFileCurrent = 0;
            SetStatus();

            try
            {
                // downloadStart and downloadEnd bracket the loop; if any file fails, downloadEnd
                // is not called.
                DataHelper.Instance.downloadStart();

                foreach (Oss_file_info file in DataHelper.Instance.LastVersionData.Upgrade_files)
                {
                    this.FileSize = file.length;
                    this.FileName = file.name;

                    // file.name may include subfolders, so the zip's own directory is created and
                    // the archive is extracted beside it.
                    string FilePath = System.IO.Path.Combine(System.Windows.Forms.Application.UserAppDataPath, "UploadFiles\\" + file.name + ".zip");

                    string FileDir = System.IO.Path.GetDirectoryName(FilePath);
                    if (!System.IO.Directory.Exists(FileDir))
                        System.IO.Directory.CreateDirectory(FileDir);

                    this.GetObjectProgress(file.File_id, file.key, FilePath);

                    // The file counter resets and the overall counter advances by the declared
                    // length, so the next file's progress adds onto completed files.
                    this.FileCurrent = 0;
                    this.AllFileCurrent += file.length;
                    this.SetStatus();

                    if (System.IO.File.Exists(FilePath))
                    {
                        FastZip zip = new FastZip();
                        zip.ExtractZip(FilePath, FileDir, "");
                        System.IO.File.Delete(FilePath);
                    }
                }

                DataHelper.Instance.downloadEnd();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.SetPanel("First");
                this.SetMessage("出错未知错误！");
                return;
            }

            try
            {
                // If the download contains a file with this executable's name, the running
                // executable is renamed to ".temp" first. MoveDirectory deletes an existing target
                // before moving, and renaming frees that path so the new updater can be put in its
                // place.
                string UpdaterExecuteName = UpDir + System.IO.Path.GetFileName(Application.ExecutablePath);
                if (System.IO.File.Exists(UpdaterExecuteName))
                {
                    string tempFile = Application.ExecutablePath + ".temp";
                    if (System.IO.File.Exists(tempFile))
                    {
                        System.IO.File.Delete(tempFile);
                    }
                    System.IO.File.Move(Application.ExecutablePath, tempFile);
                }
            }
            catch (Exception ex) {
                logger.Error(ex);
                this.SetPanel("First");
                MessageBox.Show(ex.Message + ex.Source);
                this.SetMessage("对升级程序自身更新失败！");
                return;
            }
            try
            {
                // Copies the extracted tree over the installation, replacing files with the same
                // relative path.
                MoveDirectory(UpDir, Application.StartupPath);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.SetPanel("First");
                this.SetMessage("出错未知错误！");
                return;
            }

            try
            {
                // Post-update command failures are only logged; the update still counts as done.
                executeCommands(DataHelper.Instance.LastVersionData.After_commands);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }


            if (!string.IsNullOrEmpty(DataHelper.Instance.LastVersionData.Notify_url))
            {
                try
                {
                    string noticeUrl = DataHelper.Instance.LastVersionData.Notify_url;
                    if (noticeUrl.IndexOf("?") == -1)
                        noticeUrl += "?";
                    noticeUrl += "&user_version=" + Utils.UrlEncode(Main.Soft_info.SoftVersion);
                    noticeUrl += "&new_version=" + Utils.UrlEncode(DataHelper.Instance.LastVersionData.Last_version);
                    noticeUrl += "&file_length=" + AllFileSize;
                    noticeUrl += "&machine_code=" + Utils.UrlEncode(Main.Soft_info.MachineCode);
                    noticeUrl += "&zalnetor_machine_code=" + Utils.UrlEncode(ZalnetorMachineCode.MachineCode);

                    // The notice is sent on a best-effort basis; any failure is ignored.
                    Utils.DownLoadHtml(noticeUrl, "utf-8");
                }
                catch
                { }
            }

            // The new version is saved before exit so the next check compares against it.
            Main.Soft_info.SoftVersion = DataHelper.Instance.LastVersionData.Last_version;
            Main.Update_Soft_info();

            Application.Exit();
        }

        /// <summary>
        /// Fetches download credentials for one file, builds an OSS client from them, and copies
        /// the object's content stream into the target path in 1 MB reads. It reports progress
        /// through streamProgressCallback while the transfer runs.
        /// </summary>
        public void GetObjectProgress(long File_id, string key, string fileToDownload)
        {
            Credentials credentials = DataHelper.Instance.downloadFile(File_id);


            OssClient client = new OssClient(credentials.Endpoint, credentials.AccessKeyId, credentials.AccessKeySecret, credentials.SecurityToken);
            GetObjectRequest req = new GetObjectRequest(credentials.BucketName, key);
            req.StreamTransferProgress += streamProgressCallback;
            var obj = client.GetObject(req);

            using (var requestStream = obj.Content)
            {
                byte[] buf = new byte[1024 * 1024]; //1M
                var len = 0;

                using (FileStream fs = System.IO.File.Open(fileToDownload, FileMode.OpenOrCreate))
                {
                    while ((len = requestStream.Read(buf, 0, buf.Length)) > 0)
                    {
                        fs.Write(buf, 0, len);
                    }
                }
            }
        }

        /// <summary>
        /// Raised on the downloading thread; SetStatus marshals the redraw to the UI thread.
        /// </summary>
        private void streamProgressCallback(object sender, StreamTransferProgressArgs args)
        {
            FileCurrent = args.TransferredBytes;
            SetStatus();
        }

        /// <summary>
        /// Moves files first, then recurses into each subdirectory. Existing destination files are
        /// deleted before each move. Any failure is logged and rethrown, which stops the remaining
        /// moves. Source directories are left in place without their files.
        /// </summary>
        public void MoveDirectory(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(sourceDirName)) return;

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            DirectoryInfo dirInfo = new DirectoryInfo(sourceDirName);
            FileInfo[] files = dirInfo.GetFiles();

            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                try
                {
                    if (File.Exists(temppath))
                        File.Delete(temppath);
                    file.MoveTo(temppath);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
            }

            DirectoryInfo[] dirs = dirInfo.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                MoveDirectory(dir.FullName, Path.Combine(destDirName, dir.Name));
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Starts the install on a background thread, whether called from the version check or from
        /// the Update button.
        /// </summary>
        private void StartUpdate()
        {
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(start));
            t.IsBackground = true;
            t.Start();
        }


        private void btnUpdate_Click(object sender, EventArgs e)
        {
            this.StartUpdate();
        }        

        /// <summary>
        /// Opens the product page in the default browser; any launch failure is ignored.
        /// </summary>
        private void linkZalnetor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try{
                System.Diagnostics.Process.Start("http://www.zalnetor.example/product/details.aspx?code=Upgrader");
            }
            catch
            { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the three state panels fill pnlRight and lie on top of each other, so
        /// SetPanel picks which one shows. The header is docked at the top and the footer at the
        /// bottom.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlFirst = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlThird = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressAll = new System.Windows.Forms.ProgressBar();
            this.progressFile = new System.Windows.Forms.ProgressBar();
            this.label6 = new System.Windows.Forms.Label();
            this.lblFileProgress = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.pnlSecond = new System.Windows.Forms.Panel();
            this.btnExit = new System.Windows.Forms.ImageButton();
            this.btnUpdate = new System.Windows.Forms.ImageButton();
            this.txtSummary = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.lblNewVersion = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.linkZalnetor = new System.Windows.Forms.LinkLabel();
            this.pnlRight.SuspendLayout();
            this.pnlFirst.SuspendLayout();
            this.pnlThird.SuspendLayout();
            this.pnlSecond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRight
            // 
            this.pnlRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.pnlRight.Controls.Add(this.pnlFirst);
            this.pnlRight.Controls.Add(this.pnlThird);
            this.pnlRight.Controls.Add(this.pnlSecond);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(0, 90);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(956, 414);
            this.pnlRight.TabIndex = 1;
            // 
            // pnlFirst
            // 
            this.pnlFirst.Controls.Add(this.lblMessage);
            this.pnlFirst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFirst.Location = new System.Drawing.Point(0, 0);
            this.pnlFirst.Name = "pnlFirst";
            this.pnlFirst.Size = new System.Drawing.Size(956, 414);
            this.pnlFirst.TabIndex = 16;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMessage.Location = new System.Drawing.Point(165, 73);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(626, 273);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "正在获取版本信息...";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlThird
            // 
            this.pnlThird.Controls.Add(this.lblProgress);
            this.pnlThird.Controls.Add(this.progressAll);
            this.pnlThird.Controls.Add(this.progressFile);
            this.pnlThird.Controls.Add(this.label6);
            this.pnlThird.Controls.Add(this.lblFileProgress);
            this.pnlThird.Controls.Add(this.label5);
            this.pnlThird.Controls.Add(this.label1);
            this.pnlThird.Controls.Add(this.lblFileName);
            this.pnlThird.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlThird.Location = new System.Drawing.Point(0, 0);
            this.pnlThird.Name = "pnlThird";
            this.pnlThird.Size = new System.Drawing.Size(956, 414);
            this.pnlThird.TabIndex = 14;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(655, 115);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(107, 12);
            this.lblProgress.TabIndex = 13;
            this.lblProgress.Text = "(0 bytes/0 bytes)";
            // 
            // progressAll
            // 
            this.progressAll.Location = new System.Drawing.Point(237, 111);
            this.progressAll.Name = "progressAll";
            this.progressAll.Size = new System.Drawing.Size(400, 23);
            this.progressAll.TabIndex = 12;
            // 
            // progressFile
            // 
            this.progressFile.Location = new System.Drawing.Point(237, 200);
            this.progressFile.Name = "progressFile";
            this.progressFile.Size = new System.Drawing.Size(400, 23);
            this.progressFile.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(163, 115);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "总体进度：";
            // 
            // lblFileProgress
            // 
            this.lblFileProgress.AutoSize = true;
            this.lblFileProgress.Location = new System.Drawing.Point(655, 206);
            this.lblFileProgress.Name = "lblFileProgress";
            this.lblFileProgress.Size = new System.Drawing.Size(107, 12);
            this.lblFileProgress.TabIndex = 8;
            this.lblFileProgress.Text = "(0 bytes/0 bytes)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(163, 200);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "下载进度：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(163, 158);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "下载文件：";
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(235, 158);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(77, 12);
            this.lblFileName.TabIndex = 9;
            this.lblFileName.Text = "正在获取文件";
            // 
            // pnlSecond
            // 
            this.pnlSecond.Controls.Add(this.btnExit);
            this.pnlSecond.Controls.Add(this.btnUpdate);
            this.pnlSecond.Controls.Add(this.txtSummary);
            this.pnlSecond.Controls.Add(this.label2);
            this.pnlSecond.Controls.Add(this.lblCurrentVersion);
            this.pnlSecond.Controls.Add(this.lblNewVersion);
            this.pnlSecond.Controls.Add(this.label7);
            this.pnlSecond.Controls.Add(this.label9);
            this.pnlSecond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSecond.Location = new System.Drawing.Point(0, 0);
            this.pnlSecond.Name = "pnlSecond";
            this.pnlSecond.Size = new System.Drawing.Size(956, 414);
            this.pnlSecond.TabIndex = 15;
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnExit.DownImage = null;
            this.btnExit.EnabledImage = ((System.Drawing.Image)(resources.GetObject("btnExit.EnabledImage")));
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnExit.HoverImage")));
            this.btnExit.Location = new System.Drawing.Point(711, 76);
            this.btnExit.Name = "btnExit";
            this.btnExit.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnExit.NormalImage")));
            this.btnExit.Size = new System.Drawing.Size(80, 24);
            this.btnExit.TabIndex = 14;
            this.btnExit.TabStop = false;
            this.btnExit.Text = "暂不升级";
            this.btnExit.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnUpdate.DownImage = null;
            this.btnUpdate.EnabledImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.EnabledImage")));
            this.btnUpdate.ForeColor = System.Drawing.Color.White;
            this.btnUpdate.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.HoverImage")));
            this.btnUpdate.Location = new System.Drawing.Point(711, 37);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.NormalImage")));
            this.btnUpdate.Size = new System.Drawing.Size(80, 24);
            this.btnUpdate.TabIndex = 14;
            this.btnUpdate.TabStop = false;
            this.btnUpdate.Text = "立即升级";
            this.btnUpdate.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // txtSummary
            // 
            this.txtSummary.Location = new System.Drawing.Point(165, 115);
            this.txtSummary.Multiline = true;
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.ReadOnly = true;
            this.txtSummary.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSummary.Size = new System.Drawing.Size(626, 274);
            this.txtSummary.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(163, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "当前版本：";
            // 
            // lblCurrentVersion
            // 
            this.lblCurrentVersion.AutoSize = true;
            this.lblCurrentVersion.Location = new System.Drawing.Point(235, 37);
            this.lblCurrentVersion.Name = "lblCurrentVersion";
            this.lblCurrentVersion.Size = new System.Drawing.Size(47, 12);
            this.lblCurrentVersion.TabIndex = 9;
            this.lblCurrentVersion.Text = "1.0.0.0";
            // 
            // lblNewVersion
            // 
            this.lblNewVersion.AutoSize = true;
            this.lblNewVersion.Location = new System.Drawing.Point(235, 61);
            this.lblNewVersion.Name = "lblNewVersion";
            this.lblNewVersion.Size = new System.Drawing.Size(47, 12);
            this.lblNewVersion.TabIndex = 9;
            this.lblNewVersion.Text = "1.0.0.0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(163, 61);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 5;
            this.label7.Text = "最新版本：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(163, 86);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 5;
            this.label9.Text = "新版功能：";
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BackgroundImage = global::Zalnetor.Upgrader.Properties.Resources.Header;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.picLogo);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(956, 90);
            this.pnlHeader.TabIndex = 3;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.White;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 36F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(237, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(554, 50);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "示例软件升级";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picLogo
            // 
            this.picLogo.Image = global::Zalnetor.Upgrader.Properties.Resources.refresh4;
            this.picLogo.Location = new System.Drawing.Point(165, 20);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(50, 50);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.White;
            this.pnlFooter.BackgroundImage = global::Zalnetor.Upgrader.Properties.Resources.Footer;
            this.pnlFooter.Controls.Add(this.linkZalnetor);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 504);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(956, 109);
            this.pnlFooter.TabIndex = 4;
            // 
            // linkZalnetor
            // 
            this.linkZalnetor.DisabledLinkColor = System.Drawing.Color.Teal;
            this.linkZalnetor.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkZalnetor.ForeColor = System.Drawing.Color.Teal;
            this.linkZalnetor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkZalnetor.LinkColor = System.Drawing.Color.Teal;
            this.linkZalnetor.Location = new System.Drawing.Point(12, 28);
            this.linkZalnetor.Name = "linkZalnetor";
            this.linkZalnetor.Size = new System.Drawing.Size(932, 52);
            this.linkZalnetor.TabIndex = 2;
            this.linkZalnetor.TabStop = true;
            this.linkZalnetor.Text = "Powered by 示例升级助手";
            this.linkZalnetor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkZalnetor.VisitedLinkColor = System.Drawing.Color.Teal;
            this.linkZalnetor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkZalnetor_LinkClicked);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(956, 613);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlFooter);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动升级";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.pnlRight.ResumeLayout(false);
            this.pnlFirst.ResumeLayout(false);
            this.pnlThird.ResumeLayout(false);
            this.pnlThird.PerformLayout();
            this.pnlSecond.ResumeLayout(false);
            this.pnlSecond.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
