/*
 * Drives the program's entry point through reflection and checks which window opens, that the
 * settings window persists its flag, and that thread and startup errors reach the log. Each test
 * runs in a new empty temp directory, because settings and log files are resolved relative to the
 * working directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LimsDev.Base;
using NE.Common;
using Xunit;

namespace LimsDevInterface.Tests
{
    public class ProgramTests
    {
        public ProgramTests()
        {
            // xUnit builds a new instance for each test, so each test starts with no settings file
            // and no log file.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        // 运行 Program.Main，空闲时对第一个窗体执行 onForm 并关闭它，返回窗体类型
        private static Type RunMain(Action<Form> onForm, params string[] args)
        {
            Type shown = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle can fire before Main has opened a form, so the handler keeps waiting
                // instead of unsubscribing.
                if (Application.OpenForms.Count == 0)
                {
                    return;
                }
                // Unsubscribing first makes the handler run at most once, even if onForm triggers
                // further idle events.
                Application.Idle -= idle;
                Form form = Application.OpenForms[0];
                shown = form.GetType();
                onForm(form);
                form.Close();
            };
            Application.Idle += idle;
            // Main is a non-public static method taking string[], so args is passed as its single
            // argument.
            typeof(frmSettings).Assembly.GetType("LimsDevInterface.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { args });
            // Detaches the handler in case no form ever appeared, so it does not stay attached
            // after Main returns.
            Application.Idle -= idle;
            return shown;
        }

        [Fact]
        public void StartOpensSettingsUntilSavedThenMainWindow()
        {
            // The test expects the settings window when no settings file exists, the main window
            // once one is saved, and the settings window again whenever "Settings" is passed.
            Assert.Equal(typeof(frmSettings), RunMain(f => { }));
            new LimsDevLocalSettings().Save();
            Assert.Equal(typeof(frmDuiClent), RunMain(f => { }));
            Assert.Equal(typeof(frmSettings), RunMain(f => { }, "Settings"));
        }

        [Fact]
        public void SettingsWindowSavesAndShowsBaseIsAllowMutApp()
        {
            RunMain(f =>
            {
                // Single() requires exactly one check box and exactly one button, so adding either
                // control to the window breaks this test.
                f.Controls.OfType<CheckBox>().Single().Checked = true;
                f.Controls.OfType<Button>().Single().PerformClick();
            });
            Assert.True(LimsDevLocalSettings.Current.BaseIsAllowMutApp);
            bool shownChecked = false;
            // A new settings window must load the saved true value into its check box.
            RunMain(f => shownChecked = f.Controls.OfType<CheckBox>().Single().Checked, "Settings");
            Assert.True(shownChecked);
        }

        [Fact]
        public void ThreadExceptionIsLogged()
        {
            // A thread exception raised while the form is open must be handled and logged under
            // the "程序异常" title, together with its message.
            RunMain(f => Application.OnThreadException(new Exception("测试异常")));
            string log = File.ReadAllText(WriteLog.LOG_FILENAME);
            Assert.Contains("程序异常", log);
            Assert.Contains("测试异常", log);
        }

        [Fact]
        public void BadSettingsFileIsLoggedByMain()
        {
            // Non-XML content; Main is expected to log the parse error under "运行入口出错" rather than
            // throw, since a throw would fail the Invoke call.
            File.WriteAllText("DevLocalSettings.xml", "不是XML");
            RunMain(f => { }, "Settings");
            string log = File.ReadAllText(WriteLog.LOG_FILENAME);
            Assert.Contains("运行入口出错", log);
            Assert.Contains("error in XML document", log);
        }
    }
}
