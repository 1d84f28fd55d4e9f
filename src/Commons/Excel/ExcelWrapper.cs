using NPOI.OpenXml4Net.OPC;
using NPOI.XSSF.UserModel;
using System;

namespace PellaRa.LineGene.Commons.Excel
{
    /// <summary>
    /// 以只读方式打开.xlsx文件。
    /// </summary>
    public class ExcelWrapper : IDisposable
    {
        private readonly OPCPackage package;

        public ExcelWrapper(string path)
        {
            package = OPCPackage.Open(path, PackageAccess.READ);
            Book = new ExcelBook(new XSSFWorkbook(package));
        }

        public ExcelBook Book { get; }

        public void Dispose()
        {
            // A read-only package is released with Revert, which never writes the file back.
            package.Revert();
        }
    }
}
