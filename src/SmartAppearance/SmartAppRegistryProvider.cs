/*
 * Detects whether Smart Appearance or Smart Meeting is installed by checking for their uninstall
 * entries under HKEY_LOCAL_MACHINE in the 32-bit WOW6432Node view.
 */
using Lenovo.VantageService.Utilities.LogUtil;
using Microsoft.Win32;
using System;

namespace WeltaDor.SmartAppearance
{
    public class SmartAppRegistryProvider : IRegistryProvider
    {
        private const string SAInstallRegistry = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{13E9CBF6-6E32-40D0-874A-018DFEFB0851}_is1";
        private const string SMInstallRegistry = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{25FB0D7A-ED1B-4663-809E-A54E8A4274B0}_is1";

        public bool IsSmartAppearanceInstalled()
        {
            return IsRegistryKeyExist(SAInstallRegistry);
        }
        public bool IsSmartMeetingInstalled()
        {
            return IsRegistryKeyExist(SMInstallRegistry);
        }

        /// <summary>
        /// Returns true only when the key opens. A missing key gives false, and an exception such
        /// as denied access is logged and also gives false. The key is closed right away, since
        /// only its presence matters.
        /// </summary>
        private bool IsRegistryKeyExist(string regPath)
        {
            bool bRet = false;
            try
            {
                RegistryKey? registryKey = Registry.LocalMachine.OpenSubKey(regPath);
                if (registryKey != null)
                {
                    bRet = true;
                    registryKey.Close();
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error("SmartAppRegistryProvider OpenSubKey exception: " + ex.Message);
            }

            return bRet;
        }
    }
}
