/*
 * Applies an update package to an application folder while a window shows progress and a log. The
 * constructor reads the package zip path, the application folder, the running program's PID and an
 * optional executable name, and showing the window starts ExecuteUpdate. ExecuteUpdate then waits
 * for that process to end, copies the folder into a timestamped backup, extracts the zip over the
 * folder, deletes the zip and launches the executable. File work runs on worker threads through
 * Task.Run, while UpdateUI and Log marshal back to the UI thread with Invoke. On any exception,
 * Rollback copies the backup named by backupDir back and relaunches the program, and the window
 * closes after a pause.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Updater
{
    public class UpdateForm : Form
    {
        private readonly string zipFile;
        private readonly string appDir;
        private readonly int mainProcessId;
        private readonly string exeName;
        /// <summary>
        /// Set only by CreateBackup and null until then; Rollback relies on that to do nothing when
        /// failure comes before a backup exists.
        /// </summary>
        private string backupDir;

        private System.ComponentModel.IContainer components = null;
        private Panel topPanel;
        private PictureBox iconBox;
        private Label titleLabel;
        private Label subtitleLabel;
        private Panel progressPanel;
        private ProgressBar progressBar;
        private Label percentLabel;
        private Label stepIndicator;
        private Panel statusPanel;
        private Label statusIcon;
        private Label statusLabel;
        private Panel logPanel;
        private ListBox logListBox;
        private Label logTitle;
        private Panel bottomPanel;
        private Label timeLabel;
        private Label versionLabel;

        public UpdateForm(string[] args)
        {
            if (args.Length < 3)
                throw new ArgumentException("参数不足，至少需要3个参数");

            zipFile = args[0];
            appDir = args[1];
            // A non-numeric PID throws FormatException here, before the window is built.
            mainProcessId = int.Parse(args[2]);
            // The optional fourth argument names the executable to start afterwards; otherwise a
            // fixed default name is used.
            exeName = args.Length >= 4 ? args[3] : "LCM.exe";

            InitializeComponent();
            // Hooking Shown means the work begins only after the window is first displayed, so
            // progress is visible from the start.
            this.Shown += async (s, e) => await ExecuteUpdate();
        }

        // ==================== 核心更新流程 ====================
        private async Task ExecuteUpdate()
        {
            // Every failure below, including the two precondition checks, lands in the single
            // catch, which then attempts a rollback.
            try
            {
                Log("=== 更新开始 ===");
                Log($"参数: ZIP={Path.GetFileName(zipFile)}");
                Log($"参数: 目录={appDir}");
                Log($"参数: PID={mainProcessId}");

                // These checks come before the process wait, so a missing package or folder fails
                // without the main program being killed; Rollback then returns at once because no
                // backup exists yet.
                if (!File.Exists(zipFile))
                    throw new FileNotFoundException("未找到更新包", zipFile);

                if (!Directory.Exists(appDir))
                    throw new DirectoryNotFoundException($"程序目录不存在");

                // 步骤1: 等待主程序关闭
                UpdateUI(10, "等待主程序关闭...", $"PID: {mainProcessId}");
                Log("[1/6] 等待主程序关闭...");
                // The wait can take about 14 seconds (10 + 3 + 1), so it runs off the UI thread.
                await Task.Run(() => WaitForProcessExit(mainProcessId));
                Log("✓ 主程序已关闭");

                // 步骤2: 创建备份
                UpdateUI(30, "创建备份...", "");
                Log("[2/6] 创建备份...");
                // Besides returning the path, CreateBackup stores it in backupDir, which Rollback
                // needs.
                var backupPath = await Task.Run(() => CreateBackup());
                UpdateUI(40, "备份完成", backupPath);
                Log($"✓ 备份完成: {backupPath}");

                // 步骤3: 解压并替换文件
                UpdateUI(50, "解压更新包...", "");
                Log("[3/6] 解压更新包...");
                // A failure partway leaves some files already overwritten; restoring them depends
                // on the backup from step 2.
                await Task.Run(() => ReplaceFiles());
                UpdateUI(80, "文件替换完成", "");
                Log("✓ 文件替换完成");

                // 步骤4: 清理
                UpdateUI(90, "清理临时文件...", "");
                Log("[4/6] 清理临时文件...");
                await Task.Run(() => Cleanup());
                Log("✓ 清理完成");

                // 步骤5: 启动新版本
                UpdateUI(95, "启动新版本...", "");
                Log("[5/6] 启动新版本...");
                await Task.Run(() => StartNewVersion());
                Log("✓ 新版本已启动");

                // 完成
                UpdateUI(100, "更新成功！", "");
                Log("[6/6] 更新成功！");
                Log("=== 更新完成 ===");

                // Two seconds to see the success state; the failure path waits five.
                await Task.Delay(2000);
                this.Close();
            }
            catch (Exception ex)
            {
                Log($"✗✗✗ 更新失败: {ex.GetType().Name}");
                Log($"错误信息: {ex.Message}");
                Log($"堆栈跟踪: {ex.StackTrace}");
                // Keeps the bar at the value reached so it shows which step failed; isError
                // selects the red cross styling.
                UpdateUI(progressBar.Value, "更新失败", ex.Message, isError: true);

                // 回滚
                Log("开始回滚...");
                // Rollback has its own try so a failed restore is only logged and the window still
                // closes.
                try
                {
                    await Task.Run(() => Rollback());
                    Log("✓ 已从备份回滚");
                }
                catch (Exception rollbackEx)
                {
                    Log($"✗ 回滚失败: {rollbackEx.Message}");
                }

                await Task.Delay(5000);
                this.Close();
            }
        }

        // ==================== UI更新 ====================
        private void UpdateUI(int percent, string status, string detail)
        {
            // The three-argument form always uses the blue hourglass style, even at 100.
            UpdateUI(percent, status, detail, "⏳", System.Drawing.Color.FromArgb(0, 122, 204));
        }

        private void UpdateUI(int percent, string status, string detail, bool isError)
        {
            if (isError)
            {
                UpdateUI(percent, status, detail, "❌", System.Drawing.Color.FromArgb(220, 53, 69));
            }
            else
            {
                // Without an error, 100 or more gets the green check; lower values keep the blue
                // in-progress style.
                if (percent >= 100)
                    UpdateUI(percent, status, detail, "✅", System.Drawing.Color.FromArgb(40, 167, 69));
                else
                    UpdateUI(percent, status, detail, "⏳", System.Drawing.Color.FromArgb(0, 122, 204));
            }
        }

        private void UpdateUI(int percent, string status, string detail, string icon, System.Drawing.Color color)
        {
            // Invoke blocks the calling worker until the UI thread has applied the update.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => UpdateUI(percent, status, detail, icon, color)));
                return;
            }

            // ProgressBar.Value throws outside its 0–100 default range, so the bar is clamped
            // while the label still shows the raw number.
            progressBar.Value = Math.Max(0, Math.Min(100, percent));
            progressBar.ForeColor = color;
            percentLabel.Text = $"{percent}%";
            percentLabel.ForeColor = color;

            // Maps ExecuteUpdate's milestones to step numbers: 10 → 1, 40 → 2, 80 → 3, 90 → 4, 95
            // → 5, 100 → 6.
            int step = percent >= 100 ? 6 : percent >= 95 ? 5 : percent >= 90 ? 4 : percent >= 50 ? 3 : percent >= 30 ? 2 : 1;
            stepIndicator.Text = $"步骤 {step} / 6";

            statusIcon.Text = icon;
            statusLabel.Text = status;
            statusLabel.ForeColor = color;

            timeLabel.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // The test is strictly above 50, so the 50% milestone still shows the first subtitle.
            if (percent >= 100)
                subtitleLabel.Text = "更新完成！";
            else if (percent > 50)
                subtitleLabel.Text = "正在应用更新...";
            else
                subtitleLabel.Text = "正在更新到最新版本...";

            // Processes pending messages so the new values repaint before the next step begins.
            Application.DoEvents();
        }

        private void Log(string message)
        {
            // ReplaceFiles, Cleanup and Rollback log from worker threads, hence the marshalling.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => Log(message)));
                return;
            }

            string timestamp = DateTime.Now.ToString("HH:mm:ss");
            string logEntry = $"[{timestamp}] {message}";
            
            logListBox.Items.Add(logEntry);
            // Selecting the last item scrolls the list to the newest entry.
            logListBox.SelectedIndex = logListBox.Items.Count - 1;

            // Keeps at most 100 entries: each add beyond that drops the oldest one.
            if (logListBox.Items.Count > 100)
                logListBox.Items.RemoveAt(0);
        }

        // ==================== 等待进程退出 ====================
        private void WaitForProcessExit(int processId)
        {
            try
            {
                // GetProcessById throws when no process has this id, for example one that already
                // exited; the empty catch treats that as done.
                using (var process = System.Diagnostics.Process.GetProcessById(processId))
                {
                    // Waits up to 10 seconds for a normal exit, then kills the process and waits
                    // up to 3 more.
                    if (!process.WaitForExit(10000))
                    {
                        process.Kill();
                        process.WaitForExit(3000);
                    }
                }
            }
            catch { }
            // This one-second pause runs on every path, including when the process was already
            // gone.
            System.Threading.Thread.Sleep(1000);
        }

        // ==================== 备份 ====================
        private string CreateBackup()
        {
            // Folder names in yyyyMMdd_HHmmss form sort chronologically as plain strings, which
            // the pruning below relies on.
            backupDir = Path.Combine(appDir, "Backup", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            Directory.CreateDirectory(backupDir);

            // The trailing separator stops a sibling such as "Backup2" from matching the prefix
            // test, so earlier backups are never copied into new ones.
            var backupFolder = Path.Combine(appDir, "Backup") + Path.DirectorySeparatorChar;
            var backupFolderFull = Path.GetFullPath(backupFolder);

            foreach (var file in Directory.GetFiles(appDir, "*.*", SearchOption.AllDirectories))
            {
                if (Path.GetFullPath(file).StartsWith(backupFolderFull, StringComparison.OrdinalIgnoreCase))
                    continue;
                // Skips the package itself when it sits inside the application folder and its path
                // string matches.
                if (file.Equals(zipFile, StringComparison.OrdinalIgnoreCase))
                    continue;

                var relativePath = GetRelativePath(appDir, file);
                var destPath = Path.Combine(backupDir, relativePath);
                var destDir = Path.GetDirectoryName(destPath);
                if (!string.IsNullOrEmpty(destDir))
                    Directory.CreateDirectory(destDir);

                // Overwrite covers a rerun within the same second, which reuses the same backup
                // folder.
                File.Copy(file, destPath, overwrite: true);
            }

            var backupRoot = Path.Combine(appDir, "Backup");
            // Keeps the five newest backups, the one just made included; with seven folders the
            // two oldest are deleted, and deletion failures are ignored.
            var backups = Directory.GetDirectories(backupRoot).OrderBy(d => d).ToArray();
            if (backups.Length > 5)
            {
                foreach (var old in backups.Take(backups.Length - 5))
                {
                    try { Directory.Delete(old, true); } catch { }
                }
            }

            return backupDir;
        }

        // ==================== 路径处理 ====================
        private static string GetRelativePath(string basePath, string targetPath)
        {
            // 统一标准化路径
            basePath = Path.GetFullPath(basePath);
            targetPath = Path.GetFullPath(targetPath);

            // 确保 basePath 以分隔符结尾
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            // MakeRelativeUri with base C:\App\ and target C:\App\sub\a b.dll gives
            // "sub/a%20b.dll", which unescaping and separator replacement turn into "sub\a b.dll".
            var baseUri = new Uri(basePath);
            var targetUri = new Uri(targetPath);
            return Uri.UnescapeDataString(baseUri.MakeRelativeUri(targetUri).ToString())
                     .Replace('/', Path.DirectorySeparatorChar);
        }

        // ==================== 替换文件 ====================
        private void ReplaceFiles()
        {
            // A fresh GUID-named folder per run, because ExtractToDirectory throws when a file it
            // would write already exists.
            var extractDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                Log($"  📂 解压到临时目录...");
                ZipFile.ExtractToDirectory(zipFile, extractDir);

                foreach (var file in Directory.GetFiles(extractDir, "*.*", SearchOption.AllDirectories))
                {
                    var relativePath = GetRelativePath(extractDir, file);
                    // Each file goes to the same relative path under appDir, overwriting existing
                    // files; files absent from the package are left untouched.
                    var destPath = Path.Combine(appDir, relativePath);
                    var destDir = Path.GetDirectoryName(destPath);

                    if (!string.IsNullOrEmpty(destDir))
                    {
                        Directory.CreateDirectory(destDir);
                    }

                    File.Copy(file, destPath, overwrite: true);
                }

                Directory.Delete(extractDir, true);
            }
            finally
            {
                // Removes the temp folder even when copying throws; after success the delete above
                // already ran, and this check skips a second delete.
                if (Directory.Exists(extractDir))
                    Directory.Delete(extractDir, true);
            }
        }

        // ==================== 清理 ====================
        private void Cleanup()
        {
            // Errors here are only logged, so a failed cleanup does not trigger a rollback.
            try
            {
                // Read before the zip is deleted so its containing folder can be removed
                // afterwards.
                var dir = Path.GetDirectoryName(zipFile);
                if (File.Exists(zipFile))
                {
                    File.Delete(zipFile);
                    Log($"✓ 删除: {Path.GetFileName(zipFile)}");
                }

                if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                {
                    // The folder is deleted only when no files remain anywhere beneath it; empty
                    // subfolders go with it.
                    var remaining = Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories).Any();
                    if (!remaining)
                    {
                        Directory.Delete(dir, true);
                        Log($"✓ 删除目录: {Path.GetFileName(dir)}");
                    }
                    else
                    {
                        Log($"⚠ 目录不为空，保留: {dir}");
                    }
                }
            }
            catch (Exception ex)
            {
                Log($"⚠ 清理失败: {ex.Message}");
            }
        }

        // ==================== 启动新版本 ====================
        private void StartNewVersion()
        {
            var exePath = Path.Combine(appDir, exeName);
            // Starts the program and returns without waiting; if the start throws, ExecuteUpdate
            // rolls back.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = exePath,
                WorkingDirectory = appDir,
                UseShellExecute = true
            });
        }

        // ==================== 回滚 ====================
        private void Rollback()
        {
            // Returns with nothing restored and no relaunch when the failure came before
            // CreateBackup ran.
            if (string.IsNullOrEmpty(backupDir) || !Directory.Exists(backupDir)) return;

            foreach (var file in Directory.GetFiles(backupDir, "*.*", SearchOption.AllDirectories))
            {
                var relativePath = GetRelativePath(backupDir, file);
                var destPath = Path.Combine(appDir, relativePath);
                // Each file has its own try so one locked file does not stop the rest from being
                // restored.
                try
                {
                    var destDir = Path.GetDirectoryName(destPath);
                    if (!string.IsNullOrEmpty(destDir))
                    {
                        Directory.CreateDirectory(destDir);
                    }
                    File.Copy(file, destPath, true);
                }
                catch (Exception ex)
                {
                    Log($"⚠ 恢复失败: {relativePath} ({ex.Message})");
                }
            }

            // This relaunch is outside any try, so its failure reaches ExecuteUpdate's rollback
            // catch and is logged as a rollback failure.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = Path.Combine(appDir, exeName),
                WorkingDirectory = appDir,
                UseShellExecute = true
            });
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
        /// Builds the fixed dialog layout; the placeholder texts in percentLabel, stepIndicator and
        /// timeLabel are replaced by the first UpdateUI call.
        /// </summary>
        private void InitializeComponent()
        {
            this.topPanel = new Panel();
            this.subtitleLabel = new Label();
            this.titleLabel = new Label();
            this.iconBox = new PictureBox();
            this.progressPanel = new Panel();
            this.stepIndicator = new Label();
            this.percentLabel = new Label();
            this.progressBar = new ProgressBar();
            this.statusPanel = new Panel();
            this.statusLabel = new Label();
            this.statusIcon = new Label();
            this.logPanel = new Panel();
            this.logListBox = new ListBox();
            this.logTitle = new Label();
            this.bottomPanel = new Panel();
            this.versionLabel = new Label();
            this.timeLabel = new Label();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
            this.progressPanel.SuspendLayout();
            this.statusPanel.SuspendLayout();
            this.logPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BackColor = Color.FromArgb(0, 122, 204);
            this.topPanel.Controls.Add(this.subtitleLabel);
            this.topPanel.Controls.Add(this.titleLabel);
            this.topPanel.Controls.Add(this.iconBox);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Location = new Point(0, 0);
            this.topPanel.Margin = new Padding(2, 3, 2, 3);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new Size(436, 68);
            this.topPanel.TabIndex = 0;
            // 
            // subtitleLabel
            // 
            this.subtitleLabel.AutoSize = true;
            this.subtitleLabel.BackColor = Color.Transparent;
            this.subtitleLabel.Font = new Font("微软雅黑", 9F);
            this.subtitleLabel.ForeColor = Color.FromArgb(200, 220, 255);
            this.subtitleLabel.Location = new Point(64, 41);
            this.subtitleLabel.Margin = new Padding(2, 0, 2, 0);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Size = new Size(125, 17);
            this.subtitleLabel.TabIndex = 2;
            this.subtitleLabel.Text = "正在更新到最新版本...";
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = Color.Transparent;
            this.titleLabel.Font = new Font("微软雅黑", 16F, FontStyle.Bold);
            this.titleLabel.ForeColor = Color.White;
            this.titleLabel.Location = new Point(62, 10);
            this.titleLabel.Margin = new Padding(2, 0, 2, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(101, 30);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "软件更新";
            // 
            // iconBox
            // 
            this.iconBox.BackColor = Color.Transparent;
            this.iconBox.Location = new Point(16, 13);
            this.iconBox.Margin = new Padding(2, 3, 2, 3);
            this.iconBox.Name = "iconBox";
            this.iconBox.Size = new Size(38, 42);
            this.iconBox.TabIndex = 0;
            this.iconBox.TabStop = false;
            // 
            // progressPanel
            // 
            this.progressPanel.BackColor = Color.White;
            this.progressPanel.Controls.Add(this.stepIndicator);
            this.progressPanel.Controls.Add(this.percentLabel);
            this.progressPanel.Controls.Add(this.progressBar);
            this.progressPanel.Location = new Point(16, 75);
            this.progressPanel.Margin = new Padding(2, 3, 2, 3);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new Size(404, 58);
            this.progressPanel.TabIndex = 1;
            // 
            // stepIndicator
            // 
            this.stepIndicator.AutoSize = true;
            this.stepIndicator.Font = new Font("微软雅黑", 9F);
            this.stepIndicator.ForeColor = Color.FromArgb(108, 117, 125);
            this.stepIndicator.Location = new Point(0, 7);
            this.stepIndicator.Margin = new Padding(2, 0, 2, 0);
            this.stepIndicator.Name = "stepIndicator";
            this.stepIndicator.Size = new Size(63, 17);
            this.stepIndicator.TabIndex = 2;
            this.stepIndicator.Text = "步骤 1 / 6";
            // 
            // percentLabel
            // 
            this.percentLabel.AutoSize = true;
            this.percentLabel.Font = new Font("微软雅黑", 15F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.percentLabel.ForeColor = Color.FromArgb(0, 122, 204);
            this.percentLabel.Location = new Point(334, 24);
            this.percentLabel.Margin = new Padding(2, 0, 2, 0);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new Size(67, 27);
            this.percentLabel.TabIndex = 1;
            this.percentLabel.Text = "100%";
            this.percentLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(0, 30);
            this.progressBar.Margin = new Padding(2, 3, 2, 3);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(338, 16);
            this.progressBar.Style = ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 0;
            // 
            // statusPanel
            // 
            this.statusPanel.BackColor = Color.FromArgb(248, 249, 250);
            this.statusPanel.Controls.Add(this.statusLabel);
            this.statusPanel.Controls.Add(this.statusIcon);
            this.statusPanel.Location = new Point(16, 135);
            this.statusPanel.Margin = new Padding(2, 3, 2, 3);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new Size(404, 40);
            this.statusPanel.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Font = new Font("微软雅黑", 12F, FontStyle.Bold);
            this.statusLabel.ForeColor = Color.FromArgb(33, 37, 41);
            this.statusLabel.Location = new Point(50, 8);
            this.statusLabel.Margin = new Padding(2, 0, 2, 0);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(74, 22);
            this.statusLabel.TabIndex = 1;
            this.statusLabel.Text = "准备更新";
            // 
            // statusIcon
            // 
            this.statusIcon.AutoSize = true;
            this.statusIcon.Font = new Font("Segoe UI Emoji", 16F);
            this.statusIcon.Location = new Point(4, 6);
            this.statusIcon.Margin = new Padding(2, 0, 2, 0);
            this.statusIcon.Name = "statusIcon";
            this.statusIcon.Size = new Size(43, 30);
            this.statusIcon.TabIndex = 0;
            this.statusIcon.Text = "⏳";
            // 
            // logPanel
            // 
            this.logPanel.BackColor = Color.White;
            this.logPanel.Controls.Add(this.logListBox);
            this.logPanel.Controls.Add(this.logTitle);
            this.logPanel.Location = new Point(16, 173);
            this.logPanel.Margin = new Padding(2, 3, 2, 3);
            this.logPanel.Name = "logPanel";
            this.logPanel.Size = new Size(404, 242);
            this.logPanel.TabIndex = 3;
            // 
            // logListBox
            // 
            this.logListBox.BackColor = Color.FromArgb(40, 44, 52);
            this.logListBox.BorderStyle = BorderStyle.None;
            this.logListBox.Dock = DockStyle.Bottom;
            this.logListBox.Font = new Font("Consolas", 9F);
            this.logListBox.ForeColor = Color.FromArgb(171, 178, 191);
            this.logListBox.FormattingEnabled = true;
            this.logListBox.HorizontalScrollbar = true;
            this.logListBox.IntegralHeight = false;
            this.logListBox.ItemHeight = 14;
            this.logListBox.Location = new Point(0, 27);
            this.logListBox.Margin = new Padding(2, 3, 2, 3);
            this.logListBox.Name = "logListBox";
            this.logListBox.Size = new Size(404, 215);
            this.logListBox.TabIndex = 1;
            // 
            // logTitle
            // 
            this.logTitle.AutoSize = true;
            this.logTitle.Font = new Font("微软雅黑", 8F);
            this.logTitle.ForeColor = Color.FromArgb(108, 117, 125);
            this.logTitle.Location = new Point(0, 4);
            this.logTitle.Margin = new Padding(2, 0, 2, 0);
            this.logTitle.Name = "logTitle";
            this.logTitle.Size = new Size(51, 16);
            this.logTitle.TabIndex = 0;
            this.logTitle.Text = "详细日志";
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = Color.FromArgb(233, 236, 239);
            this.bottomPanel.Controls.Add(this.versionLabel);
            this.bottomPanel.Controls.Add(this.timeLabel);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new Point(0, 422);
            this.bottomPanel.Margin = new Padding(2, 3, 2, 3);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new Size(436, 26);
            this.bottomPanel.TabIndex = 4;
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.BackColor = Color.FromArgb(233, 236, 239);
            this.versionLabel.Font = new Font("微软雅黑", 8F);
            this.versionLabel.ForeColor = Color.FromArgb(108, 117, 125);
            this.versionLabel.Location = new Point(359, 6);
            this.versionLabel.Margin = new Padding(2, 0, 2, 0);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new Size(73, 16);
            this.versionLabel.TabIndex = 6;
            this.versionLabel.Text = "Updater v1.0";
            // 
            // timeLabel
            // 
            this.timeLabel.AutoSize = true;
            this.timeLabel.BackColor = Color.FromArgb(233, 236, 239);
            this.timeLabel.Font = new Font("微软雅黑", 8F);
            this.timeLabel.ForeColor = Color.FromArgb(108, 117, 125);
            this.timeLabel.Location = new Point(4, 6);
            this.timeLabel.Margin = new Padding(2, 0, 2, 0);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Size = new Size(110, 16);
            this.timeLabel.TabIndex = 5;
            this.timeLabel.Text = "2026-03-31 14:58:32";
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(436, 448);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.logPanel);
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.progressPanel);
            this.Controls.Add(this.topPanel);
            this.Font = new Font("Microsoft YaHei UI", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(2, 3, 2, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "软件更新助手";
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
            this.progressPanel.ResumeLayout(false);
            this.progressPanel.PerformLayout();
            this.statusPanel.ResumeLayout(false);
            this.statusPanel.PerformLayout();
            this.logPanel.ResumeLayout(false);
            this.logPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
