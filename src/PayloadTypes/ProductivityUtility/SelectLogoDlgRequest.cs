/*
 * Request payload for the logo selection dialog, read from and written to JSON under the keys
 * title and filter.
 */
using Lenovo.VantageService.Utilities.SerializeUtil;
using Newtonsoft.Json;

namespace WeltaDor.PayloadTypes
{
    public class SelectLogoDlgRequest : Serialization<SelectLogoDlgRequest>
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("filter")]
        public string Filter { get; set; }
    }
}
