/*
 * Holds all column definitions and, per category, the ordered column names; SetColumnNames
 * replaces any list already stored for a category.
 */
using System.Collections.Generic;

namespace PellaRa.LineGene.Models
{
    public class ColumnSetting
    {
        public List<ColumnDef> Columns { get; } = new List<ColumnDef>();

        /// <summary>
        /// Key-类别名，Value-该类别按顺序排列的栏目名称。
        /// </summary>
        public Dictionary<string, string[]> ColumnNames { get; } = new Dictionary<string, string[]>();

        public void SetColumnNames(string category, string[] names)
        {
            ColumnNames[category] = names;
        }
    }
}
