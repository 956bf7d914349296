/*
 * Starts a Windows Forms desktop program. It first sets the local settings file name, then looks
 * for another running process launched from the same executable path. If one exists, a local
 * setting decides whether the user may confirm a second instance or is told only one is allowed,
 * and the program returns. Otherwise it opens a settings form when the settings file is missing or
 * the first argument is "Settings", and the main client form in every other case, with a handler
 * logging UI-thread exceptions.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using LimsDev.Base;
using NE.Common;
using System.Threading;
using System.IO;
using NE.Common.LocalConfig;

namespace LimsDevInterface
{
    static class Program
    {

        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        private const int WS_SHOWNORMAL = 1;


        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread] 
        static void Main(params string  [] args)
        {
            try
            {

                 
                 // Set before the File.Exists check below, which tests this same relative name
                 // against the current working directory.
                 LocalSettings. LOCALSETTINGS_FILENAME = "DevLocalSettings.xml";

                 Process instance = RunningInstance();
                 if (instance != null)
                 {

                     if ( LimsDevLocalSettings.Current.BaseIsAllowMutApp  )
                     {
                         // The second button (No) is the default, so pressing Enter declines the
                         // extra instance and Main returns.
                         if (MessageBox.Show("接口已启动，是否再启动一个实例？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                        == DialogResult.No)
                         {
                             return;
                         }
                     }
                     else
                     {
                         MessageBox.Show("已经启动了一个接口程序，不允许启动多个","提示");
                         return;
                     }
                 }

       
                // Only the first argument is read; with none, the empty default selects the main
                // form whenever the settings file exists.
                string parms = args.Length > 0 ?  args[0]:"";

                // Registered before Application.Run so exceptions raised on the UI thread go to
                // the logger instead of the default Windows Forms error dialog.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                 if (!File.Exists(LocalSettings.LOCALSETTINGS_FILENAME) || parms == "Settings")
                 {
                     Application.EnableVisualStyles();
                     Application.DoEvents();
                     Application.Run(new frmSettings());
                 }
                 else
                 {
                     Application.EnableVisualStyles();
                     Application.DoEvents();
                     Application.Run(new frmDuiClent());
                 }

            }
            catch (Exception ee)
            {
                 // Exceptions escaping Main, including those thrown by form constructors, are only
                 // logged, after which the process ends.
                 WriteLog.log("运行入口出错：" + ee.ToString());
            }
        }

        private static void   Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {

                Logger.LogException("程序异常", e.Exception);
            }
            catch (Exception ex)
            {
                // If logging itself fails, the failure's message is shown and that exception is
                // rethrown.
                MessageBox.Show(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Returns the first process with the same name but a different Id whose main module path
        /// equals this assembly's location, with forward slashes turned into backslashes; it
        /// returns null if none match. The comparison is case-sensitive, and copies run from other
        /// folders do not count.
        /// </summary>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //遍历与当前进程名称相同的进程列表 
            foreach (Process process in processes)
            {
                //如果实例已经存在则忽略当前进程 
                if (process.Id != current.Id)
                {
                    string processFileName;
                    try
                    {
                        // Reading MainModule can throw for processes this one may not inspect, so
                        // those are skipped and the search continues.
                        processFileName = process.MainModule.FileName;
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    //保证要打开的进程同已经存在的进程来自同一文件路径
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == processFileName)
                    {
                        //返回已经存在的进程
                        return process;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Restores the given process's main window to normal display, then asks Windows to make it
        /// the foreground window.
        /// </summary>
        public static void HandleRunningInstance(Process instance)
        {
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }
    }
}
