/*
 * Binds one file path to a model type and writes models of that type there as JSON through
 * Json.NET.
 */
using Newtonsoft.Json;
using System.IO;

namespace PellaRa.LineGene.Models
{
    public class ModelFile<T>
    {
        private readonly string path;

        public ModelFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 以缩进的JSON写入文件，已有的文件被替换。
        /// </summary>
        public void Save(T model)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(model, Formatting.Indented));
        }
    }
}
