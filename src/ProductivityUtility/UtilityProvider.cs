/*
 * Starts a Windows system reset flow in two steps. First it opens the Settings recovery page
 * through the shell. Then, unless SystemSettingsAdminFlows is already running, it launches
 * SystemSettingsAdminFlows.exe from the system directory with the FeaturedResetPC argument. A true
 * result means the processes were started, not that a reset took place; any exception is logged
 * and gives false.
 */
using Lenovo.VantageService.Utilities.LogUtil;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace WeltaDor.ProductivityUtility
{
    public class UtilityProvider : IUtilityProvider
    {
        public bool ResetSystem()
        {
            try
            {
                ProcessStartInfo myViewResetStartInfo = new ProcessStartInfo();
                Process viewResetProcess = new Process();
                myViewResetStartInfo.FileName = "ms-settings:recovery";
                myViewResetStartInfo.UseShellExecute = true;
                viewResetProcess.StartInfo = myViewResetStartInfo;
                viewResetProcess.Start();
                viewResetProcess.Close();

                string strAdmSettingFilePath =
                Path.Combine(Environment.SystemDirectory, "SystemSettingsAdminFlows.exe");

                // We need to wait a little between UI and function
                Process[] adminFlowsProcesses = Process.GetProcessesByName("SystemSettingsAdminFlows");
                // A running instance means the admin flow is already underway, so the second
                // launch is skipped and the call still reports success.
                if (adminFlowsProcesses.Length != 0)
                {
                    LogUtil.Logger.Info("SystemSettingsAdminFlows already started, skip step2.\n");
                    return true;
                }
                // Gives the Settings page a short head start before the admin flow is launched.
                Thread.Sleep(50);    // sleep 50ms

                ProcessStartInfo myResetStartInfo = new ProcessStartInfo();
                Process resetProcess = new Process();
                myResetStartInfo.FileName = strAdmSettingFilePath;
                myResetStartInfo.UseShellExecute = true;
                myResetStartInfo.Arguments = "FeaturedResetPC";
                resetProcess.StartInfo = myResetStartInfo;
                resetProcess.Start();
                resetProcess.Close();

                return true;
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Warn("UtilityProvider.ResetSystem failed. " + ex.Message);
            }
            return false;
        }
    }
}
