using Lenovo.VantageService.Utilities.Addin;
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
        public override Lenovo.VantageService.Utilities.Contract.Response HandleRequest(Lenovo.VantageService.Utilities.Contract.Request req, Action<Lenovo.VantageService.Utilities.Contract.Response> progressCallback)
        {
            Lenovo.VantageService.Utilities.Contract.Response response = Dispatcher.RequestDispatcher.HandleRequest(req, progressCallback);
            LogUtil.Logger.Info(response?.Payload?.ToString() ?? string.Empty);
            return response;
        }
    }
}
