using PellaRa.LineGene.Commons.Excel;
using PellaRa.LineGene.Models;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PellaRa.LineGene.Configuration
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Skip(1) drops the executable path that GetCommandLineArgs puts first.
            var args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            if (!ProcessCommandLineArgs(args))
                return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// LineGene.Configuration.exe C:/SystemSetting.xlsx C:/conf [Version]
        /// </summary>
        /// <param name="args"></param>
        /// <returns>false-没有GUI，true-启动GUI</returns>
        static bool ProcessCommandLineArgs(string[] args)
        {
            // Any argument count other than 2 or 3 opens the window instead of running the batch.
            if (args.Length != 2 && args.Length != 3)
                return true;

            try
            {
                var xlsx = args[0];
                var confDir = args[1];
                // If the workbook or the folder is missing, nothing is written and the error is
                // reported like any other failure.
                if (File.Exists(xlsx) && Directory.Exists(confDir))
                {
                    var setting = XlsxToConfHelper.LoadSetting(xlsx);
                    if (args.Length == 3)
                    {
                        // A third argument limits output to that one edition name, which is used
                        // as given in file names and properties.
                        MainForm.SaveAllConfigs(confDir, setting, new[] { args[2] });
                    }
                    else
                    {
                        MainForm.SaveAllConfigs(confDir, setting);
                    }
                }
                else
                {
                    throw new ApplicationException("找不到Excel文件或配置文件夹。");
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any failure during batch generation is written to standard error and ends the
                // run with exit code 1, without a window. Files already written stay on disk.
                Console.Error.WriteLine(ex.ToString());
                Environment.ExitCode = 1;
                return false;
            }
        }
    }
}
