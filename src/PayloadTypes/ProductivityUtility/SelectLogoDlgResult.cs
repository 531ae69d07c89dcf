using Lenovo.VantageService.Utilities.SerializeUtil;
using Newtonsoft.Json;

namespace WeltaDor.PayloadTypes
{
    /// <summary>
    /// FilePath may be null, which is then serialized as null.
    /// </summary>
    public class SelectLogoDlgResult : Serialization<SelectLogoDlgResult>
    {
        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        [JsonProperty("filePath")]
        public string? FilePath { get; set; }
    }
}
