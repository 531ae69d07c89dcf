/*
 * Exposes the add-in to its host through MEF under the name WeltaDor, hands each request to
 * RequestDispatcher, and logs the reply payload before returning it.
 */
using Lenovo.VantageService.Utilities.Addin;
using Lenovo.VantageService.Utilities.Contract;
using Lenovo.VantageService.Utilities.LogUtil;
using System;
using System.ComponentModel.Composition;

namespace WeltaDor.Entry
{
    [Export(typeof(Lenovo.Vantage.Addin.IAddin))]
    public class AddinEntry : AddinBase
    {
        public override string Name
        {
            get
            {
                return "WeltaDor";
            }
        }
        public override Response HandleRequest(Request req, Action<Response> progressCallback)
        {
            Response response = Dispatcher.RequestDispatcher.HandleRequest(req, progressCallback);
            // A null response or a null payload is logged as an empty string instead of throwing.
            LogUtil.Logger.Info(response?.Payload ?? string.Empty);
            return response;
        }
    }
}
