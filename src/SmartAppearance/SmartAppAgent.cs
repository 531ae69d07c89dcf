/*
 * Turns blur and version queries into typed payloads by choosing which installed companion app to
 * talk to and interpreting its reply. Each method asks the registry provider about the Smart
 * Meeting app first and the Smart Appearance app second. It then passes the matching package
 * family name to the app provider and reads string values from the returned message. Every method
 * starts from a default result object. If neither app is installed, the reply is unsuccessful or
 * an exception occurs, the caller gets those defaults instead of an error.
 */
using Lenovo.VantageService.Utilities.LogUtil;
using WeltaDor.PayloadTypes;
using System;
using Windows.ApplicationModel.AppService;

namespace WeltaDor.SmartAppearance
{
    public class SmartAppAgent
    {
        private readonly ISmartAppProvider _smartAppProvider;
        private readonly IRegistryProvider _registryProvider;

        /// <summary>
        /// A null argument is replaced with a new SmartAppProvider or SmartAppRegistryProvider, so
        /// either dependency may be omitted.
        /// </summary>
        public SmartAppAgent(ISmartAppProvider smartAppearanceProvider, IRegistryProvider registryProvider)
        {
            if (smartAppearanceProvider == null)
            {
                smartAppearanceProvider = new SmartAppProvider();
            }
            if (registryProvider == null)
            {
                registryProvider = new SmartAppRegistryProvider();
            }
            _smartAppProvider = smartAppearanceProvider;
            _registryProvider = registryProvider;
        }

        /// <summary>
        /// Sets AppName to LSM or LSA for the app that was queried. IsNewVersion is set only when
        /// the reply reports Success and carries a non-empty AppVersion.
        /// </summary>
        public SmartAppInfo GetAppVersion()
        {
            SmartAppInfo smartAppInfo = new SmartAppInfo()
            {
                IsNewVersion = false,
                AppVersion = string.Empty,
                Result = string.Empty,
                AppName = string.Empty
            };

            try
            {
                SmartAppResponse response = null;
                // If both apps are installed, only Smart Meeting is queried. If neither is,
                // response stays null and the error branch logs it.
                if (_registryProvider.IsSmartMeetingInstalled())
                {
                    // Smart Meeting - LSM
                    response = _smartAppProvider.GetAppVersion(SmartAppProvider.LSMPackageFamilyName);
                    smartAppInfo.AppName = "LSM";
                }
                else if (_registryProvider.IsSmartAppearanceInstalled())
                {
                    // Smart Appearance - LSA
                    response = _smartAppProvider.GetAppVersion(SmartAppProvider.LSAPackageFamilyName);
                    smartAppInfo.AppName = "LSA";
                }
                // A missing reply, a non-success status or a message without Result all fall
                // through to the error log, leaving the defaults in place.
                if (response is not null && response.Status == AppServiceResponseStatus.Success
                    && response.Message.ContainsKey("Result"))
                {
                    string result = response.Message["Result"].ToString();
                    smartAppInfo.Result = result;
                    // The Success match ignores case, so success or SUCCESS also count. Any other
                    // Result text is returned as is, with no version.
                    if (!string.IsNullOrEmpty(result) && result.Equals("Success", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // If the message lacks AppVersion, the indexer throws. The catch then
                        // keeps the Result already copied, with an empty version.
                        string appVersion = response.Message["AppVersion"].ToString();
                        smartAppInfo.AppVersion = appVersion;
                        smartAppInfo.IsNewVersion = !string.IsNullOrEmpty(appVersion);
                    }
                }
                else
                {
                    LogUtil.Logger.Error("SmartAppearanceAgent.GetAppVersion: some error happened");
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Warn("Exception while SmartAppearanceAgent.GetAppVersion. ErrMsg:" + ex.Message);
            }

            return smartAppInfo;
        }

        /// <summary>
        /// Reports the blur switch and blur strength, choosing the app the same way GetAppVersion
        /// does. IsBlur stays false and BlurValue stays 0 unless the reply reports Success.
        /// </summary>
        public BlurStatus GetBlurStatus()
        {
            BlurStatus status = new BlurStatus()
            {
                IsBlur = false,
                BlurValue = 0,
                Result = string.Empty
            };

            try
            {
                SmartAppResponse response = null;
                if (_registryProvider.IsSmartMeetingInstalled())
                {
                    // Smart Meeting - LSM
                    response = _smartAppProvider.GetBlurStatus(SmartAppProvider.LSMPackageFamilyName);
                }
                else if (_registryProvider.IsSmartAppearanceInstalled())
                {
                    // Smart Appearance - LSA
                    response = _smartAppProvider.GetBlurStatus(SmartAppProvider.LSAPackageFamilyName);
                }
                if (response is not null && response.Status == AppServiceResponseStatus.Success
                    && response.Message.ContainsKey("Result"))
                {
                    string? result = response.Message["Result"].ToString();
                    status.Result = result;
                    if (!string.IsNullOrEmpty(result) && result.Equals("Success", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string? blurSwitch = response.Message["BlurSwitch"].ToString();
                        // Only BlurOn, in any letter case, counts as blurred; every other switch
                        // value gives false.
                        status.IsBlur = blurSwitch.Equals("BlurOn", StringComparison.InvariantCultureIgnoreCase);
                        int blurValue = 0;
                        // A value that does not parse as an int leaves BlurValue at 0. For
                        // example, "75" gives 75 but "75%" gives 0.
                        int.TryParse(response.Message["BlurValue"].ToString(), out blurValue);
                        status.BlurValue = blurValue;
                    }
                }
                else
                {
                    LogUtil.Logger.Error("SmartAppearanceAgent.GetBlurStatus: some error happened");
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Warn("Exception while SmartAppearanceAgent.GetBlurStatus. ErrMsg:" + ex.Message);
            }

            return status;
        }

        /// <summary>
        /// Asks the chosen app to flip its blur switch. Here the reply's Result is checked for the
        /// new switch state rather than for Success.
        /// </summary>
        public BlurSwitchStatus ToggleBlurSwitch()
        {
            BlurSwitchStatus switchStatus = new BlurSwitchStatus()
            {
                IsSuccess = false,
                Result = string.Empty
            };

            try
            {
                SmartAppResponse response = null;
                if (_registryProvider.IsSmartMeetingInstalled())
                {
                    // Smart Meeting - LSM
                    response = _smartAppProvider.ToggleBlurSwitch(SmartAppProvider.LSMPackageFamilyName);
                }
                else if (_registryProvider.IsSmartAppearanceInstalled())
                {
                    // Smart Appearance - LSA
                    response = _smartAppProvider.ToggleBlurSwitch(SmartAppProvider.LSAPackageFamilyName);
                }
                if (response is not null && response.Status == AppServiceResponseStatus.Success
                    && response.Message.ContainsKey("Result"))
                {
                    string? result = response.Message["Result"].ToString();
                    switchStatus.Result = result;
                    // IsSuccess is set only when Result is BlurOn or BlurOff, ignoring case. The
                    // text itself is passed back, so callers can read the new state.
                    if (!string.IsNullOrEmpty(result) && 
                        (result.Equals("BlurOff", StringComparison.InvariantCultureIgnoreCase)
                        || result.Equals("BlurOn", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        switchStatus.IsSuccess = true;
                    }
                }
                else
                {
                    LogUtil.Logger.Error("SmartAppearanceAgent.ToggleBlurSwitch: some error happened");
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Warn("Exception while SmartAppearanceAgent.ToggleBlurSwitch. ErrMsg:" + ex.Message);
            }
            return switchStatus;
        }
    }
}
