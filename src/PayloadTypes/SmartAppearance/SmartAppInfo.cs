using Lenovo.VantageService.Utilities.SerializeUtil;
using Newtonsoft.Json;

namespace WeltaDor.PayloadTypes
{
    /// <summary>
    /// AppName is "LSM", "LSA", or empty when neither is installed. IsNewVersion is true only when
    /// a non-empty AppVersion came back.
    /// </summary>
    public sealed class SmartAppInfo : Serialization<SmartAppInfo>
    {
        /// <summary>
        /// Gets or sets the application version.
        /// </summary>
        [JsonProperty("appVersion")]
        public string AppVersion { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this is the new version.
        /// </summary>
        [JsonProperty("isNewVersion")]
        public bool IsNewVersion { get; set; }
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        [JsonProperty("result")]
        public string Result { get; set; }
        /// <summary>
        /// Gets or sets the name of the application, LSA or LSM
        /// </summary>
        [JsonProperty("appName")]
        public string AppName { get; set; }
    }
}
