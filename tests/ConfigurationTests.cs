/*
 * Tests the configuration tool end to end. Each test writes a settings workbook with TestBook into
 * its own temporary folder, then either runs the built executable under mono or calls
 * XlsxToConfHelper directly, and checks the settings read, the errors raised or the .conf JSON
 * written. xUnit makes a new instance for each test, so every test starts with a fresh folder that
 * Dispose deletes with its contents.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PellaRa.LineGene.Configuration.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path keeps runs apart; the directory is created as the
        /// field initializes.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        static string RunExe(int exitCode, params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LineGene.Configuration.exe");
            // Every argument, the exe path included, is wrapped in double quotes so paths with
            // spaces stay one argument; stderr is redirected so its error text can be checked.
            var info = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(x => "\"" + x + "\""))) { UseShellExecute = false, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                // A hung process fails the test after 60 seconds instead of blocking the run.
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(exitCode, process.ExitCode);
                return process.StandardError.ReadToEnd();
            }
        }

        static string[][] With(string[][] rows, int row, params string[] cells)
        {
            // ToArray copies only the outer array, so replacing a row leaves TestBook's shared
            // static tables untouched; the other rows are still shared and must not be edited.
            var result = rows.ToArray();
            result[row] = cells;
            return result;
        }

        [Fact]
        public void CommandLineWritesEveryLanguageEditionAndChannelCount()
        {
            var book = TestBook.Write(dir);
            var all = Directory.CreateDirectory(Path.Combine(dir, "all")).FullName;
            var medical = Directory.CreateDirectory(Path.Combine(dir, "medical")).FullName;

            // The assertions expect twice as many files from the run without an edition as from
            // the Medical run, which writes only Medical files.
            RunExe(0, book, all);
            RunExe(0, book, medical, "Medical");

            Assert.Equal(24, Directory.GetFiles(all, "*.conf").Length);
            // Names follow language.edition.channel count; for this file AppTitle.en.Medical
            // resolves to AppTitle, and {ChannelCount} in AppVersion becomes 4.
            var conf = JObject.Parse(File.ReadAllText(Path.Combine(all, "en.Medical.4.conf")));
            Assert.Equal("Clinic", (string)conf["Properties"]["AppTitle"]);
            Assert.Equal("V2 4-Ch", (string)conf["Properties"]["AppVersion"]);
            Assert.Equal(12, Directory.GetFiles(medical, "*.Medical.*.conf").Length);
            Assert.Equal(12, Directory.GetFiles(medical).Length);
        }

        [Fact]
        public void CommandLineReportsFailureWithoutWindow()
        {
            // Putting X2 in A1 of the Channels sheet gives an invalid layout code.
            var badCode = TestBook.Write(dir, channels: With(TestBook.Channels, 0, "X2"));

            // Exit code 1 with E01 on stderr shows the failure is reported on the console; a
            // missing workbook must also give exit code 1.
            Assert.Contains("(E01)", RunExe(1, badCode, dir));
            RunExe(1, Path.Combine(dir, "missing.xlsx"), dir);
        }

        [Fact]
        public void WindowShowsTwoButtons()
        {
            using (var form = new MainForm())
            {
                form.Show();
                var visible = form.Controls.OfType<Button>().Where(x => x.Visible).Select(x => x.Text);
                Assert.Equal(new[] { "生成程序配置文件 ( .xlsx ==> .conf )", "保存程序配置模板 ( ==> .xlsx )" }, visible);
            }
        }

        [Fact]
        public void EmbeddedTemplateLoads()
        {
            var path = Path.Combine(dir, "SystemSetting.xlsx");
            // The template is embedded in MainForm's assembly under MainForm's namespace and is
            // copied out because LoadSetting takes a file path.
            using (var resource = typeof(MainForm).Assembly.GetManifestResourceStream(typeof(MainForm), "SystemSetting.xlsx"))
            using (var file = File.Create(path))
            {
                resource.CopyTo(file);
            }

            var setting = XlsxToConfHelper.LoadSetting(path);

            Assert.Equal("zh", setting.LangName);
            Assert.Equal(4, setting.Channel.ValidChannelCount);
            Assert.Single(setting.Channel.Channels);
            Assert.Single(setting.ColumnSetting.Columns);
        }

        [Fact]
        public void XlsxToConfWritesResolvedConf()
        {
            var confPath = Path.Combine(dir, "out.conf");

            // The test book selects English and the Scientific edition, so AppTitle.en.Scientific
            // resolves to Research.
            XlsxToConfHelper.XlsxToConf(TestBook.Write(dir), confPath);

            var conf = JObject.Parse(File.ReadAllText(confPath));
            Assert.Equal("Research", (string)conf["Properties"]["AppTitle"]);
        }

        [Fact]
        public void ReadsColumnAndRowLayouts()
        {
            // System is laid out by columns (C2), Channels and Columns by rows (R2).
            var setting = XlsxToConfHelper.LoadSetting(TestBook.Write(dir));

            Assert.Equal(2, setting.Channel.ValidChannelCount);
            Assert.Equal("V2 {ChannelCount}-Ch", setting.Properties.Get("AppVersion"));
            // AppTitle's value cell was never created, so no AppTitle property is read.
            Assert.Null(setting.Properties.Get("AppTitle"));
            Assert.Equal(new[] { 1, 2 }, setting.Channel.Channels.Select(x => (int)x.Channel));
            Assert.Equal(new[] { 500, 600 }, setting.Channel.Channels.Select(x => x.MaxWaveLength));
        }

        [Fact]
        public void RejectsBadLayoutCodeAndDuplicates()
        {
            var badCode = With(TestBook.Channels, 0, "X2");
            // Row 3 turns channel 2 into a second channel 1.
            var duplicateChannel = With(TestBook.Channels, 3, "1", "500", "600");
            // Row 3 renames column C to A, which row 4 already uses.
            var duplicateColumn = With(TestBook.Columns, 3, "A", "0", "2", "0");

            Assert.Contains("(E01)", Assert.Throws<ApplicationException>(() => XlsxToConfHelper.LoadSetting(TestBook.Write(dir, channels: badCode))).Message);
            Assert.Contains("通道重复。(1)", Assert.Throws<ApplicationException>(() => XlsxToConfHelper.LoadSetting(TestBook.Write(dir, channels: duplicateChannel))).Message);
            Assert.Contains("栏目名称重复。(A)", Assert.Throws<ApplicationException>(() => XlsxToConfHelper.LoadSetting(TestBook.Write(dir, columns: duplicateColumn))).Message);
        }

        [Theory]
        [InlineData("中文", "科研版", "zh", "Scientific")]
        [InlineData("日文", "临床版", "ja", "Medical")]
        public void MapsChineseLanguageAndEditionNames(string language, string edition, string langName, string version)
        {
            // Rows 1 and 2 of System are swapped for the language and edition under test, keeping
            // the first cell empty as in the base table.
            var system = With(With(TestBook.System, 1, "", "LangName", language), 2, "", "ScientificMedical", edition);

            var setting = XlsxToConfHelper.LoadSetting(TestBook.Write(dir, system));

            Assert.Equal(langName, setting.LangName);
            Assert.Equal(version, setting.Properties.Get("ScientificMedical"));
        }

        [Fact]
        public void OrdersCategoryColumnsAndDropsThoseNotRequired()
        {
            // C comes first by order, but its flags (2) lack the required bit.
            var setting = XlsxToConfHelper.LoadSetting(TestBook.Write(dir));

            // B has flags 1 and A flags 3, so both keep the required bit; their orders 2 and 1 put
            // A before B.
            Assert.Equal(new[] { "A", "B" }, setting.ColumnSetting.ColumnNames["Main"]);
        }
    }
}
