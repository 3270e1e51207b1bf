using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using zgStart.Properties;

namespace jaldelix
{
    static class Program
    {
        static bool CreateNew = true;
        static readonly Mutex UnityMutex = new Mutex(true, Application.ProductName, out CreateNew);

        [STAThread]
        static void Main()
        {
            if (!CreateNew)
            {
                MessageBox.Show("已经有实例运行，程序即将退出...");
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool ISPRODCT = true;

            Invoke(new Dictionary<string, object>()
            {
                {"UpdateURL", Environment.GetEnvironmentVariable("UpdateURL") ?? (ISPRODCT ? "https://www.updates.example/app/":"https://dev.updates.example/app/")},
                {"DefaultConfigURL", ISPRODCT ? "kwwsv=22}j}q1}kdqjjxl}klqdqj1frp2}j}q0vhwwlqjv" :"kwwsv=22ghy1}kdqjjxl}klqdqj1frp2}j}q0vhwwlqjv"},
                {"Authorization", "Bearer <AUTH_TOKEN>"},
                {"top", Resources.top},
                {"ico", Resources.ico},
                {"logo_title", Resources.logo_title},
                {"pc_cloud_loading", Resources.pc_cloud_loading},
                {"ISPRODCT", ISPRODCT},
                {"Assembly", Assembly.GetExecutingAssembly()},
                {"UnityMutex", UnityMutex}
            });
        }

        private static void Invoke(Dictionary<string, object> dics)
        {
            try
            {
                string filePath = Environment.CurrentDirectory + @"\Programs\Libs\zgUpdater.dll";
                if (!File.Exists(filePath))
                {
                    string fileURL = dics["UpdateURL"].ToString() + "Libs/zgUpdater.dll";
                    new WebClient().DownloadFile(fileURL, filePath);
                }
                var assembly = Assembly.Load(File.ReadAllBytes(filePath));
                if (assembly == null)
                {
                    return;
                }
                Type type = assembly.GetType("zgUpdater.UpdaterHelperCenter");
                if (type == null)
                {
                    return;
                }
                MethodInfo method = type.GetMethod("Start");
                if (method == null)
                {
                    return;
                }
                method.Invoke(null, new object[] { dics });
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("初始化Error：{0}", e.Message));
            }
        }
    }
}
