using Lenovo.VantageService.Utilities.SerializeUtil;
using Newtonsoft.Json;

namespace WeltaDor.PayloadTypes
{
    /// <summary>
    /// Serialized as {"result": true|false}.
    /// </summary>
    public class CommonResult : Serialization<CommonResult>
    {
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        [JsonProperty("result")]
        public bool Result { get; set; }
    }
}
