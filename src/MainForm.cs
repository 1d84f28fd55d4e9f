/*
 * Turns the configuration workbook into .conf files from a small dialog. One button writes the
 * embedded workbook template to disk. Another loads a chosen workbook, runs XlsxToConfHelper.Clean
 * and saves one .conf. A hidden third writes every language, version and channel-count combination
 * into a folder through SaveAllConfigs, which is public and static so Program's command-line path
 * can run the same batch without the window.
 */
using PellaRa.LineGene.Commons.Excel;
using PellaRa.LineGene.Models;
using System;
using System.IO;
using System.Windows.Forms;

namespace PellaRa.LineGene.Configuration
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();

            // The batch button starts hidden; the command line still reaches the same output by
            // calling SaveAllConfigs directly.
            btn生成所有配置文件.Visible = false;
        }

        private void btnSaveTemplate_Click(object sender, EventArgs e)
        {
            var filePath = FileDlgHelper.Save("Excel文件(*.xlsx)|*.xlsx", x => { x.DefaultFileName = "SystemSetting.xlsx"; }).GetFilename();
            if (string.IsNullOrEmpty(filePath))
                return;

            // Copies the embedded SystemSetting.xlsx resource, looked up in the namespace of
            // MainForm's type, to the chosen path in 1024-byte chunks; FileMode.Create overwrites
            // an existing file.
            using (var stream = new FileStream(filePath, FileMode.Create))
            using (var writer = new BinaryWriter(stream))
            using (var fileStream = this.GetType().Assembly.GetManifestResourceStream(this.GetType(), "SystemSetting.xlsx"))
            {
                var data = new byte[1024];
                int count = 0;
                while ((count = fileStream.Read(data, 0, data.Length)) > 0)
                {
                    writer.Write(data, 0, count);
                }
            }
        }

        private void btnXlsxToConf_Click(object sender, EventArgs e)
        {
            var filePath = FileDlgHelper.Open("Excel文件(*.xlsx)|*.xlsx").GetFilename();
            if (string.IsNullOrEmpty(filePath))
                return;

            var targetFile = FileDlgHelper.Save("程序配置文件(*.conf)|*.conf", x => { x.DefaultFileName = "default.conf"; }).GetFilename();
            if (string.IsNullOrEmpty(targetFile))
                return;

            // DoEvents lets the wait cursor show before the load and save block the UI thread; the
            // finally block restores it even after an error is shown.
            UseWaitCursor = true;
            Application.DoEvents();

            try
            {
                var setting = XlsxToConfHelper.LoadSetting(filePath);
                // Clean runs after loading so the app strings picked by the workbook's own
                // LangName and ScientificMedical values collapse into single keys before saving.
                XlsxToConfHelper.Clean(setting);
                var modelFile = ModelFileHelper.CreateModelFile<SystemSetting>(targetFile);
                modelFile.Save(setting);
            }
            catch (Exception ex)
            {
                MsgBoxHelper.MsgBox.ShowError(ex.ToString());
            }
            finally
            {
                UseWaitCursor = false;
            }
        }

        private void btn生成所有配置文件_Click(object sender, EventArgs e)
        {
            var xlsxFilePath = FileDlgHelper.Open("Excel文件(*.xlsx)|*.xlsx").GetFilename();
            if (string.IsNullOrEmpty(xlsxFilePath))
                return;

            var folderDlg = new FolderBrowserDialog() { Description = "请选择配置文件输出文件夹" };
            if (folderDlg.ShowDialog() != DialogResult.OK)
                return;

            var confDir = folderDlg.SelectedPath;

            UseWaitCursor = true;
            Application.DoEvents();

            try
            {
                var setting = XlsxToConfHelper.LoadSetting(xlsxFilePath);

                SaveAllConfigs(confDir, setting);
            }
            catch (Exception ex)
            {
                MsgBoxHelper.MsgBox.ShowError(ex.ToString());
            }
            finally
            {
                UseWaitCursor = false;
            }
        }

        public static void SaveAllConfigs(string confDir, SystemSetting setting, string[] versions = null)
        {
            // Defaults to both versions; with three languages and four channel counts that gives 2
            // × 3 × 4 = 24 files, or 12 when one version is passed.
            versions = versions ?? new[] { "Scientific", "Medical" };
            var langs = new[] { I18nHelper.ZH, I18nHelper.EN, I18nHelper.JA };
            var channelCounts = new byte[] { 2, 4, 6, 8 };
            foreach (var v in versions)
            {
                foreach (var l in langs)
                {
                    foreach (var c in channelCounts)
                    {
                        // Each combination gets the object DeepClone returns, because SaveConfig
                        // overwrites properties and Clean removes the keyed variants it reads, so
                        // later combinations must not start from an already cleaned setting.
                        SaveConfig(confDir, setting.DeepClone(), l, v, c);
                    }
                }
            }
        }

        private static void SaveConfig(string confDir, SystemSetting setting, string langName, string version, byte channelCount)
        {
            // All three values are set before Clean, which reads the language and version to
            // choose app strings and the channel count to fill {ChannelCount}.
            setting.Properties.Set("LangName", langName);
            setting.Properties.Set("ScientificMedical", version);
            setting.Channel.ValidChannelCount = channelCount;

            XlsxToConfHelper.Clean(setting);
            // Files are named language.version.count.conf, so a 6-channel Medical file ends in
            // .Medical.6.conf.
            var modelFile = ModelFileHelper.CreateModelFile<SystemSetting>(Path.Combine(confDir, $"{langName}.{version}.{channelCount}.conf"));
            modelFile.Save(setting);
        }
    }
}
