/*
 * Talks to a companion app's background app service over one AppServiceConnection, which is opened
 * on first use and kept in a field across calls. Each public method builds a ValueSet holding a
 * command Key and the client identity, sends it through SendRequest and blocks on the result. The
 * raw message and status come back wrapped in a SmartAppResponse.
 */
using Lenovo.VantageService.Utilities.LogUtil;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;

namespace WeltaDor.SmartAppearance
{
    public class SmartAppProvider : ISmartAppProvider
    {
        // LSA uwp store package name
        public const string LSAPackageFamilyName = "E0469640.SmartAppearance_5grkq8ppsgwt4";
        public const string LSMPackageFamilyName = "E0469640.LenovoSmartCommunication_5grkq8ppsgwt4";
        private const string ClientIdentity = "{BC7C8256-B4FE-4068-A899-18B256837EBD}";
        /// <summary>
        /// This service name is set on every connection; the package family name passed by the
        /// caller picks which app hosts it.
        /// </summary>
        private const string AppServiceName = "Lenovo.CameraControlBackgroundService";

        /// <summary>
        /// Shared by all requests on this instance, and null means no open connection. It is
        /// cleared both when an open fails and when the service closes.
        /// </summary>
        private AppServiceConnection? _connection;

        public SmartAppProvider()
        {
        }

        /// <summary>
        /// Returns true at once while a connection is held, whatever package name is passed.
        /// Otherwise it creates, hooks up and opens a new connection.
        /// </summary>
        private async Task<bool> OpenConnection(string packageName)
        {
            if (_connection != null)
            {
                return true;
            }

            _connection = new AppServiceConnection
            {
                AppServiceName = AppServiceName,
                PackageFamilyName = packageName
            };
            // Subscribed before opening, so a close from the service side clears the cached field.
            _connection.ServiceClosed += OnConnectionServiceClosed;
            AppServiceConnectionStatus status = await _connection.OpenAsync();
            if (status != AppServiceConnectionStatus.Success)
            {
                LogUtil.Logger.Error("SmartAppearanceProvider.OpenConnection: error occurred while trying to open an AppServiceConnection (" + status.ToString() +")");
                // A failed connection is disposed and forgotten, so the next call tries to open
                // again.
                _connection.Dispose();
                _connection = null;
                return false;
            }
            else
            {
                LogUtil.Logger.Info("SmartAppearanceProvider.OpenConnection: Connection is open");
                return true;
            }
        }

        private void OnConnectionServiceClosed(AppServiceConnection sender, AppServiceClosedEventArgs args)
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
                LogUtil.Logger.Info("SmartAppearanceProvider.ConnectionServiceClosed");
            }
        }

        private async Task<SmartAppResponse> SendRequest(ValueSet message, string packageName)
        {
            SmartAppResponse? response = null;
            try
            {
                // If opening fails, _connection is null and the send throws. That exception is
                // caught here, and the caller gets null, which the agent treats as an error.
                await OpenConnection(packageName);
                AppServiceResponse connectionResponse = await _connection.SendMessageAsync(message);
                response = new SmartAppResponse();
                response.Message = connectionResponse.Message;
                response.Status = connectionResponse.Status;
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Info("SmartAppearanceProvider.SendRequest exception " + ex.Message);
            }

            return response;
        }

        public SmartAppResponse GetBlurStatus(string packageName)
        {
            ValueSet message = new ValueSet { { "Key", "GetBlurStatus" }, { "ClientIdentity", ClientIdentity } };
            // Blocks the calling thread until the async request finishes.
            return SendRequest(message, packageName).Result;
        }

        public SmartAppResponse GetAppVersion(string packageName)
        {
            ValueSet message = new ValueSet { { "Key", "GetAppVersion" }, { "ClientIdentity", ClientIdentity } };
            return SendRequest(message, packageName).Result;
        }

        public SmartAppResponse ToggleBlurSwitch(string packageName)
        {
            ValueSet message = new ValueSet { { "Key", "ToggleBlurSwitch" }, { "ClientIdentity", ClientIdentity } };
            return SendRequest(message, packageName).Result;
        }
    }
}
