/*
 * Root of the settings model: free-form properties plus channel and column settings. LangName is a
 * read-only view of the LangName property and is kept out of JSON. DeepClone copies by serializing
 * and deserializing, so anything JSON skips is not carried into the copy.
 */
using Newtonsoft.Json;

namespace PellaRa.LineGene.Models
{
    public class SystemSetting
    {
        public PropertyCollection Properties { get; } = new PropertyCollection();

        public ChannelSetting Channel { get; } = new ChannelSetting();

        public ColumnSetting ColumnSetting { get; } = new ColumnSetting();

        [JsonIgnore]
        public string LangName
        {
            get
            {
                return Properties.Get("LangName");
            }
        }

        public SystemSetting DeepClone()
        {
            return JsonConvert.DeserializeObject<SystemSetting>(JsonConvert.SerializeObject(this));
        }
    }
}
