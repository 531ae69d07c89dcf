using Lenovo.VantageService.Utilities.SerializeUtil;
using Newtonsoft.Json;

namespace WeltaDor.PayloadTypes
{
    /// <summary>
    /// IsSuccess is true only when Result is "BlurOn" or "BlurOff", meaning the state after the
    /// toggle.
    /// </summary>
    public sealed class BlurSwitchStatus : Serialization<BlurSwitchStatus>
    {
        /// <summary>
        /// Gets or sets a value indicating whether this is success.
        /// </summary>
        [JsonProperty("isSuccess")]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        [JsonProperty("result")]
        public string? Result { get; set; }
    }
}
