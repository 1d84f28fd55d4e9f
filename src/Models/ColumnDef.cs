/*
 * Describes one data column by name, data type and free-form properties; a property named after a
 * category holds that category's flag bits.
 */
namespace PellaRa.LineGene.Models
{
    public class ColumnDef
    {
        public ColumnDataType DataType { get; set; }

        public string Name { get; set; }

        public PropertyCollection Properties { get; } = new PropertyCollection();

        /// <summary>
        /// 属性中以类别名保存的标志位，最低位(1)表示该栏目在此类别中是必需的。
        /// </summary>
        public bool IsRequired(string category)
        {
            var flags = Properties.Get(category);
            // Flags "3" give 3 & 1 = 1, so required; "2" gives 0. Non-numeric flags make int.Parse
            // throw.
            return flags != null && (int.Parse(flags) & 1) != 0;
        }
    }
}
