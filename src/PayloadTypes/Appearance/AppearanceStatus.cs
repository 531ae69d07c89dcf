using Lenovo.VantageService.Utilities.SerializeUtil;
using Newtonsoft.Json;

namespace WeltaDor.PayloadTypes
{
    /// <summary>
    /// The JSON property names are the wire contract, so renaming a property leaves the payload
    /// unchanged while changing a name breaks readers.
    /// </summary>
    public sealed class AppearanceStatus : Serialization<AppearanceStatus>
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
        /// Gets or sets a value indicating whether this is the blur.
        /// </summary>
        [JsonProperty("isBlur")]
        public bool IsBlur { get; set; }

        /// <summary>
        /// Gets or sets the blur value.
        /// </summary>
        [JsonProperty("blurValue")]
        public int BlurValue { get; set; }
    }
}
