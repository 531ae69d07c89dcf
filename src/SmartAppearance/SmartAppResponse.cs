/*
 * Carries an app service reply's message values and status from SmartAppProvider to SmartAppAgent.
 */
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;

namespace WeltaDor.SmartAppearance
{
    public class SmartAppResponse
    {
        public ValueSet Message { get; set; }

        public AppServiceResponseStatus Status { get; set; }
    }
}
