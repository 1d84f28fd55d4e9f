/*
 * Converts the configuration workbook into a SystemSetting and prepares it for saving. LoadSetting
 * reads the System, Channels and Columns sheets through ReadSheet, which turns any sheet into a
 * header array followed by one aligned value array per record, and a Set method per sheet maps
 * those arrays onto the setting. Clean runs afterwards and replaces keyed per-language and
 * per-version app strings with one plain value each. Callers load, clean, then save through
 * ModelFileHelper, as XlsxToConf does in one call.
 */
using PellaRa.LineGene.Commons.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.LineGene.Models;

namespace PellaRa.LineGene.Configuration
{
    public static class XlsxToConfHelper
    {
        public static void XlsxToConf(string xlsxPath, string confPath)
        {
            // Same load, clean and save order as the single-file button, without any dialogs.
            var setting = LoadSetting(xlsxPath);
            Clean(setting);
            ModelFileHelper.CreateModelFile<SystemSetting>(confPath).Save(setting);
        }

        #region 载入Excel，生成SystemSetting对象

        public static SystemSetting LoadSetting(string xlsxPath)
        {
            var result = new SystemSetting();

            using (var excel = new ExcelWrapper(xlsxPath))
            {
                var values = ReadSheet(excel.Book.GetSheet("System"));
                SetSystemSetting(result, values);

                values = ReadSheet(excel.Book.GetSheet("Channels"));
                SetChannelSetting(result.Channel, values);

                values = ReadSheet(excel.Book.GetSheet("Columns"));
                SetColumnSetting(result.ColumnSetting, values);
            }

            // The load time is stamped once per load in the current culture's default date format.
            result.Properties.Add("LastModifiedTime", DateTime.Now.ToString());

            return result;
        }

        /// <summary>
        /// 读取Excel表单，
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns>Key-自定义属性名列表，Value-自定义属性值列表</returns>
        static IList<string[]> ReadSheet(ExcelSheet sheet)
        {
            // Index 0 holds the header names; each later entry holds one record's cells in the
            // same order as the headers.
            List<string[]> sheetValues = new List<string[]>();

            // Cell A1 holds a two-character layout code: R or C plus one digit giving a one-based
            // line. R3 means headers sit in row index 2 with records in the rows below; C2 means
            // headers sit in column index 1 with records in the columns to its right.
            var layout = sheet.GetCellText(0, 0);
            if (layout.Length != 2 || !(layout.StartsWith("C") || layout.StartsWith("R")))
                throw new System.ApplicationException("Excel文件格式有误。(E01)");

            var headersInRow = layout.StartsWith("R");
            int index = int.Parse(layout.Substring(1));

            if (headersInRow)
            {
                int headerRow = index - 1;
                List<string> headers = new List<string>();
                List<int> headerColumns = new List<int>();
                // Scans up to 1000 cells along the header line and stops after 10 empty ones in a
                // row; i counts the run of empties and resets on each header, so shorter gaps are
                // skipped and only header positions are kept.
                for (int i = 0, j = 0; j < 1000 && i < 10; j++)
                {
                    string v = sheet.GetCellText(headerRow, j).Trim();
                    if (v == string.Empty)
                        i++;
                    else
                    {
                        // A repeated header name throws instead of being read twice.
                        if (headers.Contains(v))
                            throw new System.ApplicationException("Excel文件格式有误。(E02)(" + v + ")");
                        headers.Add(v);
                        headerColumns.Add(j);
                        i = 0;
                    }
                }
                if (headers.Count == 0)
                    throw new System.ApplicationException("Excel文件格式有误。(E04)");
                sheetValues.Add(headers.ToArray());

                // Reads each record only at the header positions, stopping at the first record
                // whose cells are all empty or at row 10000.
                for (int i = headerRow + 1; i < 10000; i++)
                {
                    List<string> values = new List<string>();
                    headerColumns.ForEach(x => values.Add(sheet.GetCellText(i, x).Trim()));
                    if (!values.Any(x => x != string.Empty))
                        break;
                    sheetValues.Add(values.ToArray());
                }
            }
            else
            {
                int headerColumn = index - 1;
                List<string> headers = new List<string>();
                List<int> headerRows = new List<int>();
                for (int i = 0, j = 0; j < 1000 && i < 10; j++)
                {
                    string v = sheet.GetCellText(j, headerColumn).Trim();
                    if (v == string.Empty)
                        i++;
                    else
                    {
                        if (headers.Contains(v))
                            throw new System.ApplicationException("Excel文件格式有误。(E03)(" + v + ")");
                        headers.Add(v);
                        headerRows.Add(j);
                        i = 0;
                    }
                }
                if (headers.Count == 0)
                    throw new System.ApplicationException("Excel文件格式有误。(E04)");
                sheetValues.Add(headers.ToArray());

                // Column-layout records stop at the first fully empty column or at column 1000.
                for (int i = headerColumn + 1; i < 1000; i++)
                {
                    List<string> values = new List<string>();
                    headerRows.ForEach(x => values.Add(sheet.GetCellText(x, i).Trim()));
                    if (!values.Any(x => x != string.Empty))
                        break;
                    sheetValues.Add(values.ToArray());
                }

            }

            return sheetValues;
        }

        static void SetSystemSetting(SystemSetting setting, IList<string[]> values)
        {
            // The System sheet needs at least one record after its headers; only the first one is
            // read.
            string[] properties = values[0];
            string[] defines = values[1];

            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i] == "ValidChannelCount")
                {
                    // byte.Parse throws on an empty cell or a count outside 0 to 255.
                    setting.Channel.ValidChannelCount = byte.Parse(defines[i]);
                }
                else if (properties[i] == "LangName")//值已经变更
                {
                    // The workbook's language labels map to the I18nHelper codes; any other text
                    // is stored unchanged.
                    string v = defines[i];
                    if (v == "中文")
                        v = I18nHelper.ZH;
                    else if (v == "英文")
                        v = I18nHelper.EN;
                    else if (v == "日文")
                        v = I18nHelper.JA;
                    setting.Properties.Set(properties[i], v);
                }
                else if (properties[i] == "ScientificMedical")
                {
                    string v = defines[i];
                    // Only the scientific label selects Scientific; any other text, an empty cell
                    // included, becomes Medical.
                    if (v == "科研版")
                        v = "Scientific";
                    else
                        v = "Medical";
                    setting.Properties.Set(properties[i], v);
                }
                else
                {
                    // Empty cells become null, which lets CleanAppSetting fall back to the keyed
                    // variant of an app string.
                    setting.Properties.Set(properties[i], defines[i] == string.Empty ? null : defines[i]);
                }
            }
        }

        static void SetChannelSetting(ChannelSetting setting, IList<string[]> values)
        {
            string[] properties = values[0];

            for (int i = 1; i < values.Count; i++)
            {
                // Each record after the headers becomes one channel; headers other than the three
                // named ones are ignored, and an empty cell under those three makes Parse throw.
                var channel = new ChannelItemSetting();
                for (int j = 0; j < properties.Length; j++)
                {
                    if (properties[j] == "Channel")
                        channel.Channel = byte.Parse(values[i][j]);
                    else if (properties[j] == "MinWaveLength")
                        channel.MinWaveLength = int.Parse(values[i][j]);
                    else if (properties[j] == "MaxWaveLength")
                        channel.MaxWaveLength = int.Parse(values[i][j]);
                }
                // Channel numbers must be unique across the sheet.
                if (setting.Channels.Any(x => x.Channel == channel.Channel))
                    throw new System.ApplicationException("通道重复。(" + channel.Channel.ToString() + ")");
                setting.Channels.Add(channel);
            }
        }

        static void SetColumnSetting(ColumnSetting setting, IList<string[]> values)
        {
            var categoryNameAndColumns = new Dictionary<string, List<KeyValuePair<int, ColumnDef>>>();

            string[] properties = values[0];

            for (int line = 1; line < values.Count; line++)
            {
                var column = new ColumnDef();
                for (int index = 0; index < properties.Length; index++)
                {
                    // An empty cell leaves that field or property unset on the column.
                    if (values[line][index] == string.Empty)
                        continue;

                    if (properties[index] == "DataType")
                        column.DataType = (ColumnDataType)int.Parse(values[line][index]);
                    else if (properties[index] == "Name")
                        column.Name = values[line][index];
                    else if (properties[index].EndsWith(".Flags"))
                    {
                        // A header such as Report.Flags stores its cell value on the column under
                        // the key Report.
                        var categoryName = properties[index].Substring(0, properties[index].Length - ".Flags".Length);
                        column.Properties.Set(categoryName, values[line][index]);
                    }
                    else if (properties[index].EndsWith(".Order"))
                    {
                        var categoryName = properties[index].Substring(0, properties[index].Length - ".Order".Length);
                        // A header such as Report.Order with value 2 adds the pair (2, column) to
                        // the Report list; the pair holds the same column object, so a Name set
                        // later on this line is still seen.
                        if (!categoryNameAndColumns.ContainsKey(categoryName))
                            categoryNameAndColumns.Add(categoryName, new List<KeyValuePair<int, ColumnDef>>());

                        categoryNameAndColumns[categoryName].Add(new KeyValuePair<int, ColumnDef>(int.Parse(values[line][index]), column));
                    }
                    else
                        column.Properties.Set(properties[index], values[line][index]);
                }
                // Column names must be unique, since the category lists below refer to columns by
                // Name.
                if (setting.Columns.Any(x => x.Name == column.Name))
                    throw new System.ApplicationException("栏目名称重复。(" + column.Name + ")");
                setting.Columns.Add(column);
            }

            foreach (var categoryName in categoryNameAndColumns.Keys)
            {
                // Per category, columns are sorted by Order, with equal values keeping sheet
                // order, and only those for which IsRequired(categoryName) is true are kept;
                // orders A=3, B=1, C=2 give B, C, A.
                var columnNames = categoryNameAndColumns[categoryName].OrderBy(x => x.Key).Select(x => x.Value).Where(x => x.IsRequired(categoryName));
                setting.SetColumnNames(categoryName, columnNames.Select(x => x.Name).ToArray());
            }
        }

        #endregion

        public static void Clean(SystemSetting setting)
        {
            var langName = setting.LangName;
            var version = setting.Properties.Get("ScientificMedical");

            // AppTitle and AppVersion are resolved before the {ChannelCount} substitution, so a
            // placeholder that came from a keyed variant is replaced too.
            CleanAppSetting(setting, langName, version, "AppTitle");
            CleanAppSetting(setting, langName, version, "AppVersion");

            var appVersion = setting.Properties.Get("AppVersion");
            if (!string.IsNullOrEmpty(appVersion))
            {
                // With ValidChannelCount 4, a version of V1 {ChannelCount} becomes V1 4.
                appVersion = appVersion.Replace("{ChannelCount}", setting.Channel.ValidChannelCount.ToString());
                setting.Properties.Set("AppVersion", appVersion);
            }
            CleanAppSetting(setting, langName, version, "AppCopyright");
        }

        static void CleanAppSetting(SystemSetting setting, string langName, string version, string appKey)
        {
            // A plain value for the key wins; when Get gives null, the variant named
            // key.language.version, such as AppTitle.<language>.Medical, is used instead.
            string v = setting.Properties.Get(appKey);
            if (v == null)
                v = setting.Properties.Get(string.Format("{0}.{1}.{2}", appKey, langName, version));

            // Every key starting with appKey is then removed, plain and keyed alike, so a second
            // Clean on the same setting can no longer reach the variants.
            foreach (var key in setting.Properties.Select(x => x.Key).Where(x => x.StartsWith(appKey)).ToArray())
                setting.Properties.Remove(key);

            // The resolved value goes under the plain key and may be null if neither form existed.
            setting.Properties.Set(appKey, v);
        }
    }
}
