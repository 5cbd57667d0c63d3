/*
 * Each test drives the built Updater.exe as a separate process against a fresh tree under the
 * system temp folder, holding an app folder of old files, a download folder for the update zip and
 * a tmp folder passed as TMPDIR. The old start.sh appends its version to a marker file, so the
 * marker shows which version was started and how often. A test builds a zip, starts a `sleep`
 * process whose id is passed as the main program's id, runs the updater with the zip, app folder,
 * id and start command, then checks the disk. Dispose removes the whole tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;

namespace Updater.Tests
{
    // Starts the built Updater.exe as the main program does, then reads the disk.
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix in "N" form gives each test instance its own root, so tests never share
        /// files.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "UpdaterTests_" + Guid.NewGuid().ToString("N"));
        private readonly string tmp;
        private readonly string appDir;
        private readonly string zipDir;
        private readonly string zipPath;
        private readonly string marker;

        public UpdaterTests()
        {
            tmp = Path.Combine(root, "tmp");
            appDir = Path.Combine(root, "app");
            zipDir = Path.Combine(root, "download");
            zipPath = Path.Combine(zipDir, "update.zip");
            marker = Path.Combine(root, "marker.txt");
            Directory.CreateDirectory(tmp);
            Directory.CreateDirectory(zipDir);
            Directory.CreateDirectory(Path.Combine(appDir, "sub"));
            File.WriteAllText(Path.Combine(appDir, "app.cfg"), "old");
            File.WriteAllText(Path.Combine(appDir, "sub", "data.txt"), "old sub");
            File.WriteAllText(Path.Combine(appDir, "LICENSE"), "no extension");
            File.WriteAllText(Path.Combine(appDir, "start.sh"), StartScript("old"));
            // Waiting for chmod makes the old script executable before any test runs the updater;
            // this needs a host that has `chmod` and `/bin/sh`.
            Process.Start("chmod", "+x " + Path.Combine(appDir, "start.sh")).WaitForExit();
        }

        public void Dispose()
        {
            // Cleanup errors are ignored so they cannot fail a test.
            try { Directory.Delete(root, true); } catch { }
        }

        private string StartScript(string version)
        {
            // Appends the version plus a newline, so StartScript("old") leaves "old\n" in the
            // marker after one run.
            return $"#!/bin/sh\necho {version} >> '{marker}'\n";
        }

        private void MakeZip(params string[] namesAndContents)
        {
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                // Arguments alternate entry name and content, so the count must be even.
                for (int i = 0; i < namesAndContents.Length; i += 2)
                {
                    // No byte-order mark, so each entry holds only the text bytes and compares
                    // equal to plain strings.
                    using (var writer = new StreamWriter(zip.CreateEntry(namesAndContents[i]).Open(), new UTF8Encoding(false)))
                        writer.Write(namesAndContents[i + 1]);
                }
            }
        }

        private Process StartUpdater(params string[] args)
        {
            var info = new ProcessStartInfo
            {
                FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe"),
                Arguments = string.Join(" ", args.Select(a => "\"" + a + "\"")),
                UseShellExecute = false
            };
            // On Unix, TMPDIR sets the updater's temp path, which is where the debug log read
            // below is written.
            info.EnvironmentVariables["TMPDIR"] = tmp;
            return Process.Start(info);
        }

        private void RunUpdater(params string[] args)
        {
            using (var updater = StartUpdater(args))
            {
                bool exited = updater.WaitForExit(60000);
                // The process is killed before the assertion throws, so a hung updater is not left
                // running.
                if (!exited)
                    updater.Kill();
                Assert.True(exited, "Updater did not exit");
            }
        }

        private string[] Backups()
        {
            // Folder names are timestamps, so sorting them as strings puts them in time order and
            // Last() is the newest.
            return Directory.GetDirectories(Path.Combine(appDir, "Backup")).Select(Path.GetFileName).OrderBy(d => d).ToArray();
        }

        private string Read(params string[] parts)
        {
            return File.ReadAllText(Path.Combine(new[] { appDir }.Concat(parts).ToArray()));
        }

        [Fact]
        public void Update_BacksUpReplacesCleansUpAndStartsNewVersion()
        {
            // With five old backups dated 2000-01-01 to 05, the checks below expect five backups
            // afterwards with the oldest gone.
            for (int day = 1; day <= 5; day++)
                Directory.CreateDirectory(Path.Combine(appDir, "Backup", $"2000010{day}_000000"));
            MakeZip("app.cfg", "new", "plugins/extra.txt", "added");
            var main = Process.Start("sleep", "60");

            // Argument order: zip, app folder, main process id, start command.
            RunUpdater(zipPath, appDir, main.Id.ToString(), "start.sh");

            // The updater is expected to have ended the `sleep` process.
            Assert.True(main.WaitForExit(5000), "main program still running");
            Assert.Equal("new", Read("app.cfg"));
            Assert.Equal("added", Read("plugins", "extra.txt"));

            var backups = Backups();
            Assert.Equal(5, backups.Length);
            Assert.DoesNotContain("20000101_000000", backups);
            var newest = Path.Combine(appDir, "Backup", backups.Last());
            Assert.Equal("old", File.ReadAllText(Path.Combine(newest, "app.cfg")));
            Assert.Equal("old sub", File.ReadAllText(Path.Combine(newest, "sub", "data.txt")));
            Assert.Equal("no extension", File.ReadAllText(Path.Combine(newest, "LICENSE")));
            // The newest backup must exclude the Backup folder itself and any zip file.
            Assert.False(Directory.Exists(Path.Combine(newest, "Backup")));
            Assert.Empty(Directory.GetFiles(newest, "*.zip", SearchOption.AllDirectories));

            Assert.False(Directory.Exists(zipDir));
            // start.sh is not in the zip, so the old script runs exactly once.
            Assert.Equal("old\n", File.ReadAllText(marker));
        }

        [Fact]
        public void NewVersionThatCannotStart_IsRolledBackAndOldVersionStarted()
        {
            MakeZip("app.cfg", "new", "start.sh", StartScript("new"));
            var main = Process.Start("sleep", "60");

            RunUpdater(zipPath, appDir, main.Id.ToString(), "start.sh");

            Assert.Equal("old", Read("app.cfg"));
            Assert.Equal(StartScript("old"), Read("start.sh"));
            // A marker holding only "old\n" shows the new script never ran and the restored old
            // one started once.
            Assert.Equal("old\n", File.ReadAllText(marker));

            // 回滚时启动失败：记录失败后照常退出
            Directory.CreateDirectory(zipDir);
            // The first run deleted the download folder, so it is recreated just above.
            MakeZip("app.cfg", "new");
            RunUpdater(zipPath, appDir, "999999", "missing.sh");
            Assert.Equal("old", Read("app.cfg"));
        }

        [Fact]
        public void BadInput_LeavesAppDirUntouched()
        {
            // 更新包不存在：失败后停顿退出，不建备份，也不从旧备份回滚
            var older = Path.Combine(appDir, "Backup", "20000101_000000");
            Directory.CreateDirectory(older);
            File.WriteAllText(Path.Combine(older, "app.cfg"), "older");
            RunUpdater(Path.Combine(zipDir, "missing.zip"), appDir, "999999", "start.sh");
            // No new backup folder may appear.
            Assert.Equal(new[] { "20000101_000000" }, Backups());
            Assert.Equal("old", Read("app.cfg"));
            // A missing marker shows no start command ran.
            Assert.False(File.Exists(marker));

            // 参数不足：记录日志并显示错误框
            using (var updater = StartUpdater(zipPath))
            {
                try
                {
                    // With only one argument the process should still be running after 4 s, kept
                    // open by the error box.
                    Assert.False(updater.WaitForExit(4000), "error box did not stay open");
                    Assert.Contains("接收到 1 个参数", File.ReadAllText(Path.Combine(tmp, "Updater_Debug.log")));
                    Assert.Equal(new[] { "20000101_000000" }, Backups());
                    Assert.Equal("old", Read("app.cfg"));
                }
                finally
                {
                    // The updater will not exit by itself here, so it is always killed.
                    updater.Kill();
                }
            }
        }
    }
}
