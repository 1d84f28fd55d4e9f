namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 栏目数据类型，取Excel中填写的数值。
    /// </summary>
    public enum ColumnDataType
    {
    }
}
