using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace jaldelix.Tests
{
    public class ProgramTests
    {
        static readonly Type ProgramType = Type.GetType("jaldelix.Program, Program", true);
        static readonly string UpdaterPath = Environment.CurrentDirectory + @"\Programs\Libs\zgUpdater.dll";

        // Runs action, closing each message box it shows (under Mono a Form with its message in msgbox_text).
        static string[] Boxes(Action action)
        {
            var said = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                {
                    said.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return said.ToArray();
        }

        [Fact]
        public void FailureOnTheWayIsReportedInABox()
        {
            File.Delete(UpdaterPath);
            var invoke = ProgramType.GetMethod("Invoke", BindingFlags.Static | BindingFlags.NonPublic);

            var said = Boxes(() => invoke.Invoke(null, new object[] { new Dictionary<string, object> { { "UpdateURL", "file:///nowhere/" } } }));

            Assert.StartsWith("初始化Error：", Assert.Single(said));
        }
    }
}
