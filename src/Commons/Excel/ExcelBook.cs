/*
 * Wraps an NPOI workbook and hands out sheets by name, each paired with a new formula evaluator
 * made by the workbook's creation helper.
 */
using NPOI.SS.UserModel;

namespace PellaRa.LineGene.Commons.Excel
{
    public class ExcelBook
    {
        private readonly IWorkbook workbook;

        public ExcelBook(IWorkbook workbook)
        {
            this.workbook = workbook;
        }

        public ExcelSheet GetSheet(string name)
        {
            return new ExcelSheet(workbook.GetSheet(name), workbook.GetCreationHelper().CreateFormulaEvaluator());
        }
    }
}
