// Stand-in for the Windows app service API (WinRT, Windows only) together with the background
// service "Lenovo.CameraControlBackgroundService" of the Lenovo Smart Appearance (LSA) and
// Smart Meeting (LSM) apps: each package keeps its blur switch and level for the life of the process.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.Foundation.Collections
{
    public class ValueSet : Dictionary<string, object>
    {
    }
}

namespace Windows.ApplicationModel.AppService
{
    using Windows.Foundation.Collections;

    public enum AppServiceConnectionStatus
    {
        Success
    }

    public enum AppServiceResponseStatus
    {
        Success
    }

    public class AppServiceClosedEventArgs : EventArgs
    {
    }

    public class AppServiceResponse
    {
        public ValueSet Message { get; set; }

        public AppServiceResponseStatus Status { get; set; }
    }

    public class AppServiceConnection : IDisposable
    {
        private class AppState
        {
            public bool BlurOn;
            public int BlurValue = 50;
        }

        private static readonly Dictionary<string, AppState> Apps = new Dictionary<string, AppState>();

        public string AppServiceName { get; set; }

        public string PackageFamilyName { get; set; }

        /// <summary>
        /// This stub never raises this event, while Windows raises it when the service side closes
        /// the connection.
        /// </summary>
        public event Action<AppServiceConnection, AppServiceClosedEventArgs> ServiceClosed;

        public Task<AppServiceConnectionStatus> OpenAsync()
        {
            // Windows connects to the service named by AppServiceName in package PackageFamilyName
            // and can report it unavailable, but this stub reports Success without checking
            // either.
            return Task.FromResult(AppServiceConnectionStatus.Success);
        }

        public Task<AppServiceResponse> SendMessageAsync(ValueSet message)
        {
            var answer = new ValueSet();
            lock (Apps)
            {
                if (!Apps.TryGetValue(PackageFamilyName, out AppState app))
                {
                    app = Apps[PackageFamilyName] = new AppState();
                }
                switch (message["Key"] as string)
                {
                    case "GetAppVersion":
                        answer["Result"] = "Success";
                        answer["AppVersion"] = typeof(AppServiceConnection).Assembly.GetName().Version.ToString();
                        break;
                    case "GetBlurStatus":
                        answer["Result"] = "Success";
                        answer["BlurSwitch"] = app.BlurOn ? "BlurOn" : "BlurOff";
                        answer["BlurValue"] = app.BlurValue;
                        break;
                    case "ToggleBlurSwitch":
                        app.BlurOn = !app.BlurOn;
                        answer["Result"] = app.BlurOn ? "BlurOn" : "BlurOff";
                        break;
                }
            }
            return Task.FromResult(new AppServiceResponse { Message = answer, Status = AppServiceResponseStatus.Success });
        }

        public void Dispose()
        {
        }
    }
}
