using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Zalnetor.Upgrader.Command;
using Zalnetor.Upgrader.Common;
using Zalnetor.Upgrader.Core;
using Zalnetor.Upgrader.Data;
using Zalnetor.Upgrader.Entity;
using Zalnetor.Upgrader.StandIn;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalnetor.Upgrader.Tests
{
    public class UpgraderTests : IDisposable
    {
        private static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The port comes from ServiceUrl, so the Server listens where DataHelper sends its
        /// requests.
        /// </summary>
        private static readonly int Port = new Uri(ConfigurationManager.AppSettings["ServiceUrl"]).Port;
        private Server server;

        public UpgraderTests()
        {
            StartServer(Path.Combine(BaseDir, "release"));
            // Replaced for every test, because xUnit builds a new instance per test and tests
            // change this static object.
            Main.Soft_info = new Soft_info { SoftName = "示例软件", SoftCode = "demo", SoftVersion = "1.0.0.0", MachineCode = "TEST" };
        }

        public void Dispose()
        {
            server.Stop();
        }

        private void StartServer(string release)
        {
            server = new Server(release, Port);
            // A background thread does not keep the test process alive. Run returns once Stop
            // closes the listener, because GetContext then throws.
            new Thread(server.Run) { IsBackground = true }.Start();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Single throws when no control or several controls have the name, so a renamed or
            // duplicated control fails the test.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static bool WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls for up to 30 seconds, pumping messages with DoEvents so the form's work and
            // repaints go on. The final done() lets the caller assert on a timeout.
            while (!done() && watch.Elapsed.TotalSeconds < 30)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>Shows MainForm as Program does and waits until its version check has ended.</summary>
        private static MainForm ShowChecked()
        {
            MainForm form = new MainForm();
            form.Show();
            // The check has ended once the message has left the loading text or the first panel is
            // hidden.
            WaitFor(() => Find<Label>(form, "lblMessage").Text != "正在获取版本信息..." || !Find<Panel>(form, "pnlFirst").Visible);
            return form;
        }

        [Fact]
        public void NewVersion_ShowsCurrentAndNewVersionWithDescription()
        {
            MainForm form = ShowChecked();

            Assert.Equal("示例软件升级", form.Text);
            Assert.True(Find<Panel>(form, "pnlSecond").Visible);
            Assert.Equal("1.0.0.0", Find<Label>(form, "lblCurrentVersion").Text);
            Assert.Equal("1.1.0.0", Find<Label>(form, "lblNewVersion").Text);
            Assert.Contains("新增数据导出功能", Find<TextBox>(form, "txtSummary").Text);
            form.Close();
        }

        [Fact]
        public void UpToDate_SaysNoUpgradeIsNeeded()
        {
            // Equal to the release's version, so no upgrade is offered.
            Main.Soft_info.SoftVersion = "1.1.0.0";
            MainForm form = ShowChecked();

            Assert.Equal("您的软件已经是最新版，无需升级！", Find<Label>(form, "lblMessage").Text);
            form.Close();
        }

        /// <summary>
        /// Cases: an empty code, a code the Server rejects with its error text, and a stopped
        /// Server so the request fails to connect.
        /// </summary>
        [Theory]
        [InlineData("", true, "获取软件代码出错，升级终止")]
        [InlineData("nobody", true, "软件代码【nobody】不存在")]
        [InlineData("demo", false, "获取新版本号出错，请稍后重试！")]
        public void CheckErrors_ShowTheirMessage(string softCode, bool serviceUp, string message)
        {
            Main.Soft_info.SoftCode = softCode;
            if (!serviceUp) server.Stop();
            MainForm form = ShowChecked();

            Assert.True(Find<Panel>(form, "pnlFirst").Visible);
            Assert.Equal(message, Find<Label>(form, "lblMessage").Text);
            form.Close();
        }

        [Fact]
        public void NotNow_ClosesTheWindow()
        {
            MainForm form = ShowChecked();
            // Not-now has to close the form; a closed form that was shown non-modally is disposed.
            Find<ImageButton>(form, "btnExit").PerformClick();

            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void FooterLink_FailureToOpenIsSwallowed()
        {
            MainForm form = ShowChecked();
            // Called through reflection with a null sender and null arguments. The test passes
            // only if no exception comes out.
            typeof(MainForm).GetMethod("linkZalnetor_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
            form.Close();
        }

        [Fact]
        public void DownloadFailure_ShowsErrorOnFirstPanel()
        {
            MainForm form = ShowChecked();
            // Stopped after the version check, so the download started by btnUpdate cannot reach
            // the Server.
            server.Stop();
            Find<ImageButton>(form, "btnUpdate").PerformClick();

            // WaitFor keeps pumping messages until the error text shows or 30 seconds pass.
            Assert.True(WaitFor(() => Find<Label>(form, "lblMessage").Text == "出错未知错误！"));
            Assert.True(Find<Panel>(form, "pnlFirst").Visible);
            form.Close();
        }

        [Fact]
        public void GetVersion_ListsTheReleaseFilesOrRaisesTheServiceError()
        {
            DataHelper.Instance.getVersion();
            // The release folder holds one zip. File_id is numbered from 1 in name order.
            Oss_file_info file = DataHelper.Instance.LastVersionData.Upgrade_files.Single();
            Assert.Equal("demo-1.1.0.0.zip", file.key);
            Assert.Equal("demo-1.1.0.0", file.name);
            Assert.Equal(new FileInfo(Path.Combine(BaseDir, "release", file.key)).Length, file.length);

            Main.Soft_info.SoftCode = "nobody";
            // The Server's error text becomes the exception's Message.
            Assert.Equal("软件代码【nobody】不存在", Assert.Throws<ApiException>(() => DataHelper.Instance.getVersion()).Message);
        }

        /// <summary>Copies the program to temp/app and the example release to temp/release, lets prepare change them, serves the release and starts "Upgrader.exe -auto" in app.</summary>
        private Process StartAutoUpgrade(string temp, Action<string, string> prepare)
        {
            string app = Path.Combine(temp, "app"), release = Path.Combine(temp, "release");
            Directory.CreateDirectory(app);
            Directory.CreateDirectory(release);
            // Only top-level files are copied; subfolders of BaseDir are not.
            foreach (string file in Directory.GetFiles(BaseDir))
                File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            foreach (string file in Directory.GetFiles(Path.Combine(BaseDir, "release")))
                File.Copy(file, Path.Combine(release, Path.GetFileName(file)));
            prepare(app, release);
            // The Server from the constructor is stopped first, so the new one can take the same
            // port for the temp release.
            server.Stop();
            StartServer(release);

            // The upgrader runs under mono in app. MONO_IOMAP=all makes mono tolerate case and
            // path-separator differences in file names.
            ProcessStartInfo start = new ProcessStartInfo("mono", "Upgrader.exe -auto") { WorkingDirectory = app, UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        [Fact]
        public void AutoUpgrade_InstallsEveryFileReplacesItselfAndSavesTheVersion()
        {
            string temp = Path.Combine(Path.GetTempPath(), "upgrader-test-" + Guid.NewGuid().ToString("N")), app = Path.Combine(temp, "app");
            Process upgrader = StartAutoUpgrade(temp, (_, release) =>
                new FastZip().CreateZip(Path.Combine(release, "upgrader.zip"), BaseDir, false, @"\bUpgrader\.exe$"));

            bool exited = upgrader.WaitForExit(60000);
            // Killed on a timeout so no upgrader process outlives the test.
            if (!exited) upgrader.Kill();
            Assert.True(exited);
            // readme.txt and data/settings.txt come from the release zip, so extraction into
            // subfolders is checked too.
            Assert.True(File.Exists(Path.Combine(app, "readme.txt")));
            Assert.True(File.Exists(Path.Combine(app, "data", "settings.txt")));
            Assert.True(File.Exists(Path.Combine(app, "Upgrader.exe.temp")));
            Assert.True(File.Exists(Path.Combine(app, "Upgrader.exe")));
            // The new version is saved only when the whole upgrade succeeds.
            Assert.Contains("\"SoftVersion\": \"1.1.0.0\"", File.ReadAllText(Path.Combine(app, "Soft_info.json")));
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// Cases: a before command that runs a missing file, and a directory named readme.txt that
        /// blocks extracting that file.
        /// </summary>
        [Theory]
        [InlineData("run nosuchfile.exe", "")]
        [InlineData("kill demosoft", "readme.txt")]
        public void AutoUpgrade_FailingBeforeCommandOrFileInTheWay_StopsAndKeepsTheOldVersion(string beforeCommands, string inTheWay)
        {
            string temp = Path.Combine(Path.GetTempPath(), "upgrader-test-" + Guid.NewGuid().ToString("N")), app = Path.Combine(temp, "app");
            Process upgrader = StartAutoUpgrade(temp, (appDir, release) =>
            {
                string json = Path.Combine(release, "release.json");
                // Replaces the release's "kill demosoft" before command with the case's command
                // text; "kill demosoft" leaves it unchanged.
                File.WriteAllText(json, File.ReadAllText(json).Replace("kill demosoft", beforeCommands));
                if (inTheWay != "") Directory.CreateDirectory(Path.Combine(appDir, inTheWay));
            });

            string log = Path.Combine(app, "Upgrader.log");
            // Waits until the upgrader exits or logs an ERROR line to Upgrader.log.
            WaitFor(() => upgrader.HasExited || File.Exists(log) && File.ReadAllText(log).Contains("ERROR"));
            bool exited = upgrader.WaitForExit(3000);
            if (!exited) upgrader.Kill();
            // On these failures the upgrader is expected to stay open rather than exit, and it is
            // then killed.
            Assert.False(exited);
            Assert.Contains("\"SoftVersion\": \"1.0.0.0\"", File.ReadAllText(Path.Combine(app, "Soft_info.json")));
            Directory.Delete(temp, true);
        }

        [Fact]
        public void CreateCommands_KeepsKillAndRunSkipsBlankAndUnknownLines()
        {
            // The input mixes CRLF, an empty line, a whitespace-only line and the unknown name
            // "format".
            var commands = CommandFactory.CreateCommands("kill demosoft\r\n\r\n   \nformat c:\nrun demosoft.exe\n");

            Assert.Equal(new[] { typeof(KillCommand), typeof(RunCommand) }, commands.Select(c => c.GetType()));
            Assert.Equal(new[] { "demosoft", "demosoft.exe" }, commands.Select(c => c.Argument));
        }

        [Fact]
        public void RunStartsAFileOfTheProgramsFolderAndKillEndsIt()
        {
            string sleeper = Path.Combine(BaseDir, "upgsleep"), script = Path.Combine(BaseDir, "upgstart.sh"), mark = script + ".ran";
            File.Delete(mark);
            // A copy of /bin/sleep under its own name, so GetProcessesByName finds only this
            // test's process. This test needs a Unix system.
            File.Copy("/bin/sleep", sleeper, true);
            // The script marks that it ran, starts the sleeper in the background for 60 seconds,
            // and exits.
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + mark + "'\n'" + sleeper + "' 60 &\n");
            // Made executable so Process.Start can run it directly.
            Process.Start("chmod", "+x '" + script + "'").WaitForExit();

            foreach (BaseCommand command in CommandFactory.CreateCommands("run upgstart.sh"))
                command.Execute();
            // RunCommand resolves "upgstart.sh" against BaseDir, where the script was written.
            Assert.True(WaitFor(() => File.Exists(mark) && Process.GetProcessesByName("upgsleep").Length == 1));

            foreach (BaseCommand command in CommandFactory.CreateCommands("kill upgsleep"))
                command.Execute();
            Assert.True(WaitFor(() => Process.GetProcessesByName("upgsleep").Length == 0));
        }

        [Fact]
        public void FormatBytes_PicksTheLargestUnitBelow1024()
        {
            Assert.Equal("0 bytes", Utils.FormatBytes(0));
            Assert.Equal("1023 bytes", Utils.FormatBytes(1023));
            // 1536 / 1024 = 1.5, printed with the "0.##" format.
            Assert.Equal("1.5 KB", Utils.FormatBytes(1536));
            // Exactly 5 MB divides twice to 5.0, and "0.##" drops the zeros.
            Assert.Equal("5 MB", Utils.FormatBytes(5L * 1024 * 1024));
        }
    }
}
