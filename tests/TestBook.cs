/*
 * Builds the xlsx workbook the configuration tests read: sheets System, Channels and Columns, each
 * filled from a jagged array of cell texts, defaulting to the static tables below. A test varies
 * one sheet by passing a changed copy of its table. Write always saves to book.xlsx in the given
 * folder, so a later call replaces the earlier file.
 */
using NPOI.XSSF.UserModel;
using System.IO;

namespace PellaRa.LineGene.Configuration.Tests
{
    /// <summary>
    /// Writes a settings workbook: each sheet is given as rows of cell texts, A1 holding the layout code.
    /// </summary>
    static class TestBook
    {
        /// <summary>
        /// Each row after the first names a System property in its second cell and gives the value
        /// in its third.
        /// </summary>
        public static readonly string[][] System =
        {
            new[] { "C2", "ValidChannelCount", "2" },
            new[] { "", "LangName", "英文" },
            new[] { "", "ScientificMedical", "科研版" },
            new[] { "", "AppTitle", "" },
            new[] { "", "AppTitle.en.Scientific", "Research" },
            new[] { "", "AppTitle.en.Medical", "Clinic" },
            new[] { "", "AppVersion", "V2 {ChannelCount}-Ch" },
        };

        public static readonly string[][] Channels =
        {
            new[] { "R2" },
            new[] { "Channel", "MinWaveLength", "MaxWaveLength" },
            new[] { "1", "400", "500" },
            new[] { "2", "500", "600" },
        };

        public static readonly string[][] Columns =
        {
            new[] { "R2" },
            new[] { "Name", "DataType", "Main.Flags", "Main.Order" },
            new[] { "B", "1", "1", "2" },
            new[] { "C", "0", "2", "0" },
            new[] { "A", "0", "3", "1" },
        };

        /// <summary>
        /// Null arguments fall back to the matching static table, so callers pass only the sheets
        /// they change.
        /// </summary>
        public static string Write(string dir, string[][] system = null, string[][] channels = null, string[][] columns = null)
        {
            var book = new XSSFWorkbook();
            AddSheet(book, "System", system ?? System);
            AddSheet(book, "Channels", channels ?? Channels);
            AddSheet(book, "Columns", columns ?? Columns);

            var path = Path.Combine(dir, "book.xlsx");
            using (var stream = File.Create(path))
            {
                book.Write(stream);
            }
            return path;
        }

        static void AddSheet(XSSFWorkbook book, string name, string[][] rows)
        {
            var sheet = book.CreateSheet(name);
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // Empty texts create no cell, so the reader meets a missing cell rather than
                    // an empty string cell; the row itself is still created.
                    if (rows[r][c] != string.Empty)
                        row.CreateCell(c).SetCellValue(rows[r][c]);
                }
            }
        }
    }
}
