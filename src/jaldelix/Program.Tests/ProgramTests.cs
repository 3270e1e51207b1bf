using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace jaldelix.Tests
{
    public class ProgramTests
    {
        public ProgramTests()
        {
            File.Delete(Environment.CurrentDirectory + @"\Programs\Libs\zgUpdater.dll");
        }

        // Mono's message boxes keep their text in msgbox_text.
        static string Boxes(string method, params object[] args)
        {
            string said = "";
            var timer = new Timer();
            timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(box =>
            {
                said += box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.Close();
            });
            timer.Start();
            Type.GetType("jaldelix.Program, Program").GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
            timer.Dispose();
            return said;
        }

        static string Run(string updateURL)
        {
            var start = new ProcessStartInfo("mono", "Program.exe") { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["UpdateURL"] = updateURL;
            var output = Process.Start(start).StandardOutput.ReadToEndAsync();
            return output.Wait(60000) ? output.Result : "";
        }

        static void RunMain()
        {
            AppDomain.CurrentDomain.SetData("said", Boxes("Main"));
        }

        [Fact]
        public void FetchesTheUpdaterThenStartsIt()
        {
            Directory.CreateDirectory("Libs");
            File.Copy("zgUpdater.dll", "Libs/zgUpdater.dll", true);
            Run("file://" + Environment.CurrentDirectory + "/");
            Assert.Contains("UpdateURL: https://www.updates.example/app/", Run(null));
        }

        [Fact]
        public void SecondInstanceStartsNothing()
        {
            using (new System.Threading.Mutex(true, "Program"))
            {
                var second = AppDomain.CreateDomain("second", null, AppDomain.CurrentDomain.SetupInformation);
                second.DoCallBack(RunMain);
                Assert.Equal("已经有实例运行，程序即将退出...", second.GetData("said"));
            }
        }

        [Fact]
        public void FailureOnTheWayIsReportedInABox()
        {
            Assert.StartsWith("初始化Error：", Boxes("Invoke", new Dictionary<string, object> { { "UpdateURL", "file:///nowhere/" } }));
        }
    }
}
