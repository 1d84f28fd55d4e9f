/*
 * Reads cell text from one sheet as Excel would display it, passing the book's formula evaluator
 * to a DataFormatter so formula cells give their computed result rather than the formula.
 */
using NPOI.SS.UserModel;

namespace PellaRa.LineGene.Commons.Excel
{
    public class ExcelSheet
    {
        private readonly ISheet sheet;
        private readonly IFormulaEvaluator evaluator;
        private readonly DataFormatter formatter = new DataFormatter();

        public ExcelSheet(ISheet sheet, IFormulaEvaluator evaluator)
        {
            this.sheet = sheet;
            this.evaluator = evaluator;
        }

        /// <summary>
        /// 单元格显示的文本，行和列从0开始；行或单元格不存在时为空字符串。
        /// </summary>
        public string GetCellText(int row, int column)
        {
            // The null-conditional call covers a missing row, and GetCell returning null covers a
            // missing cell.
            var cell = sheet.GetRow(row)?.GetCell(column);
            return cell == null ? string.Empty : formatter.FormatCellValue(cell, evaluator);
        }
    }
}
