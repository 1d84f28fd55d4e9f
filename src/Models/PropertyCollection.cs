/*
 * Because it derives from Dictionary, Json.NET writes it as a plain JSON object of name-value
 * pairs, and keys use the default comparer, so property names are case-sensitive.
 */
using System.Collections.Generic;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 自定义属性，Key-属性名，Value-属性值。
    /// </summary>
    public class PropertyCollection : Dictionary<string, string>
    {
        /// <returns>属性值；属性不存在时为null</returns>
        public string Get(string key)
        {
            string value;
            return TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// 添加属性，或替换已有的属性值。
        /// </summary>
        public void Set(string key, string value)
        {
            this[key] = value;
        }
    }
}
