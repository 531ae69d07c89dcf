using Lenovo.VantageService.Utilities;
using Lenovo.VantageService.Utilities.LogUtil;
using WeltaDor.PayloadTypes;

namespace WeltaDor.ProductivityUtility
{
    public interface IUtilityProvider
    {
        bool ResetSystem();
    }
}
