/*
 * Entry point for the updater: logs the received arguments to a temp-folder debug file, then
 * either rejects fewer than three arguments with a message box or runs the update window with
 * them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Updater
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // 调试日志
            string debugLog = Path.Combine(Path.GetTempPath(), "Updater_Debug.log");
            // Appends, so successive runs pile up in one file, and the " | " separator keeps empty
            // arguments visible.
            File.AppendAllText(debugLog, $"[{DateTime.Now}] 接收到 {args.Length} 个参数：{string.Join(" | ", args)}\n");

            // UpdateForm's constructor throws on this case, so checking here shows a readable
            // message instead of an unhandled exception.
            if (args.Length < 3)
            {
                string errorMsg = $"参数不足！\n需要3个参数，实际收到{args.Length}个\n\n";
                errorMsg += "收到的参数：\n" + string.Join("\n", args);
                
                MessageBox.Show(
                    errorMsg,
                    "Updater 错误",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new UpdateForm(args));
        }
    }
}
