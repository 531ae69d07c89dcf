using Evritra.VantageService.Utilities;
using Evritra.VantageService.Utilities.LogUtil;
using WeltaDor.PayloadTypes;

namespace WeltaDor.ProductivityUtility
{
    public interface IUtilityProvider
    {
        bool ResetSystem();
    }
}
