/*
 * Declares per-package blur and version operations returning SmartAppResponse, plus boolean
 * installation checks.
 */
namespace WeltaDor.SmartAppearance
{
    public interface ISmartAppProvider
    {
        SmartAppResponse GetBlurStatus(string packageName);

        SmartAppResponse GetAppVersion(string packageName);

        SmartAppResponse ToggleBlurSwitch(string packageName);
    }

    public interface IRegistryProvider
    {
        bool IsSmartAppearanceInstalled();

        bool IsSmartMeetingInstalled();
    }
}
