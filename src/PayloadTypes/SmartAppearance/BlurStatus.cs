using Lenovo.VantageService.Utilities.SerializeUtil;
using Newtonsoft.Json;

namespace WeltaDor.PayloadTypes
{
    /// <summary>
    /// IsBlur and BlurValue are meaningful only when Result is "Success" (in any case). Otherwise
    /// they keep false and 0.
    /// </summary>
    public sealed class BlurStatus : Serialization<BlurStatus>
    {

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

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        [JsonProperty("result")]
        public string Result { get; set; }
    }
}
