/*
 * Maps incoming command payloads to Response objects for two areas: a system reset with a file
 * picker, and blur status queries. Each class builds its agent once in a static constructor. Each
 * handler forwards the call to that agent and wraps the result as JSON in a Response with error
 * code zero and result type. SelectLogoDlg shows an OpenFileDialog on its own STA thread and
 * blocks until the dialog closes. GetStatus runs the version query first and runs the blur query
 * only for a new version. None of the handlers read progressCallback.
 */
using Lenovo.VantageService.Utilities.Contract;
using Lenovo.VantageService.Utilities.LogUtil;
using WeltaDor.PayloadTypes;
using WeltaDor.ProductivityUtility;
using WeltaDor.SmartAppearance;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WeltaDor.ContractHandlers
{
    public static class ProductivityHandler
    {
        #region Importings

        /// <summary>
        /// Gives the window currently in front, which SelectLogoDlg uses as the dialog's owner.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// SelectLogoDlg only checks this result for nonzero before it trusts the foreground window
        /// as owner.
        /// </summary>
        [DllImport("Oleacc.dll", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr GetProcessHandleFromHwnd(IntPtr h);

        /// <summary>
        /// Fallback owner for the dialog when the foreground window or its process handle cannot be
        /// resolved.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr GetDesktopWindow();

        #endregion

        /// <summary>
        /// One agent is shared by every call and is built once, before the first use of this class.
        /// </summary>
        private static readonly ProductivityAgent _prodAgent;

        static ProductivityHandler()
        {
            _prodAgent = new ProductivityAgent(new UtilityProvider());
        }

        /// <summary>
        /// Every Response built here carries this code, so callers read the real outcome from the
        /// JSON payload.
        /// </summary>
        private const int SUCCESS_CODE = 0;


        /// <summary>
        /// The payload argument is not read; the agent's reset result travels as
        /// CommonResult.Result in the payload.
        /// </summary>
        public static Response ResetSystem(string payload, Action<Response> progressCallback = null)
        {
            var result = _prodAgent.ResetSystem();

            CommonResult resetResult = new CommonResult { Result = result };
            return new Response
            {
                ErrorCode = SUCCESS_CODE,
                ErrorDesc = string.Empty,
                Payload = resetResult.ToJson(),
                Type = ResponseType.COMMAND_RESPONSE_TYPE_RESULT
            };
        }
        /// <summary>
        /// Runs the dialog on a dedicated thread and returns the chosen path, or an empty string on
        /// cancel or exception.
        /// </summary>
        public static string SelectLogoDlg(string title, string filter)
        {
            string filePath = string.Empty;
            // The lambda writes the captured filePath; the caller reads it only after Join, so the
            // read sees the thread's final value.
            Thread thread = new Thread(new ThreadStart(
                () =>
                {
                    try
                    {
                        OpenFileDialog openFileDialog = new OpenFileDialog();
                        openFileDialog.Title = title;
                        // A null or empty filter leaves the dialog's Filter property unchanged.
                        if (!string.IsNullOrEmpty(filter))
                        {
                            openFileDialog.Filter = filter;
                        }

                        IntPtr foreWnd = GetForegroundWindow();
                        IntPtr processHandle = GetProcessHandleFromHwnd(foreWnd);
                        DialogResult result = DialogResult.None;
                        // Owner choice, in order: the foreground window if it and its process
                        // handle are nonzero, then the desktop window, then no owner.
                        if (processHandle != IntPtr.Zero && foreWnd != IntPtr.Zero)
                        {
                            Logger.Debug("InvokeFileOpenDialog 1");

                            var window = new WindowWrapper(foreWnd);
                            result = openFileDialog.ShowDialog(window);
                        }
                        else
                        {
                            Logger.Debug("InvokeFileOpenDialog 2");
                            foreWnd = GetDesktopWindow();
                            if (foreWnd != IntPtr.Zero)
                            {
                                Logger.Debug("InvokeFileOpenDialog 3");
                                var win = new WindowWrapper(foreWnd);
                                result = openFileDialog.ShowDialog(win);
                            }
                            else
                            {
                                Logger.Debug("InvokeFileOpenDialog 4");
                                result = openFileDialog.ShowDialog();
                            }

                        }

                        // Any result other than OK, such as Cancel, yields an empty path.
                        if (result == DialogResult.OK)
                        {
                            filePath = openFileDialog.FileName;
                        }
                        else
                        {
                            filePath = string.Empty;
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions are logged and swallowed, so filePath stays at its initial
                        // empty value.
                        Logger.Info("SelectLogoDlg failed. " + e.Message);
                    }

                }));
            // WinForms file dialogs need a single-threaded apartment; on an MTA thread ShowDialog
            // throws ThreadStateException.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks the calling thread, with no timeout, until the user closes the dialog.
            thread.Join();
            return filePath;
        }

        /// <summary>
        /// Deserializes the title and filter from the JSON payload and returns the picked path as
        /// SelectLogoDlgResult.
        /// </summary>
        public static Response SelectLogoDlg(string payload, Action<Response> progressCallback = null)
        {
            var req = SerializeUtil.Serialization<SelectLogoDlgRequest>.FromJson(payload);
            SelectLogoDlgResult logoResult = new SelectLogoDlgResult();
            logoResult.FilePath = SelectLogoDlg(req.Title, req.Filter);
            return new Response
            {
                ErrorCode = SUCCESS_CODE,
                ErrorDesc = string.Empty,
                Payload = logoResult.ToJson(),
                Type = ResponseType.COMMAND_RESPONSE_TYPE_RESULT
            };
        }

        /// <summary>
        /// Adapts a raw window handle to IWin32Window so ShowDialog can accept it as the owner.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            public WindowWrapper(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }

    public static class SmartAppHandler
    {
        private static readonly SmartAppAgent _smartAppAgent;

        static SmartAppHandler()
        {
            // The agent gets both providers once, and every SmartAppHandler call reuses it.
            _smartAppAgent = new SmartAppAgent(new SmartAppProvider(), new SmartAppRegistryProvider());
        }

        private const int SUCCESS_CODE = 0;

        /// <summary>
        /// Flips the blur setting through the agent and returns the status object the agent
        /// reports.
        /// </summary>
        public static Response ToggleBlurSwitch(string payload, Action<Response> progressCallback = null)
        {
            var status = _smartAppAgent.ToggleBlurSwitch();

            return new Response
            {
                ErrorCode = SUCCESS_CODE,
                ErrorDesc = string.Empty,
                Payload = status.ToJson(),
                Type = ResponseType.COMMAND_RESPONSE_TYPE_RESULT
            };
        }
        public static Response GetBlurStatus(string payload, Action<Response> progressCallback = null)
        {
            var status = _smartAppAgent.GetBlurStatus();
            return new Response
            {
                ErrorCode = SUCCESS_CODE,
                ErrorDesc = string.Empty,
                Payload = status.ToJson(),
                Type = ResponseType.COMMAND_RESPONSE_TYPE_RESULT
            };
        }

        public static Response GetAppVersion(string payload, Action<Response> progressCallback = null)
        {
            var status = _smartAppAgent.GetAppVersion();
            return new Response
            {
                ErrorCode = SUCCESS_CODE,
                ErrorDesc = string.Empty,
                Payload = status.ToJson(),
                Type = ResponseType.COMMAND_RESPONSE_TYPE_RESULT
            };
        }
        public static Response GetStatus(string payload, Action<Response> progressCallback = null)
        {
            // If the version query reports IsNewVersion false, IsBlur and BlurValue keep their
            // defaults and GetBlurStatus is never called.
            var appearanceStatus = new AppearanceStatus { IsNewVersion = false };

            var app = _smartAppAgent.GetAppVersion();
            appearanceStatus.IsNewVersion = app.IsNewVersion;
            appearanceStatus.AppVersion = app.AppVersion;

            if (app.IsNewVersion)
            {
                var status = _smartAppAgent.GetBlurStatus();
                appearanceStatus.IsBlur = status.IsBlur;
                appearanceStatus.BlurValue = status.BlurValue;
            }

            return new Response
            {
                ErrorCode = SUCCESS_CODE,
                ErrorDesc = string.Empty,
                Payload = appearanceStatus.ToJson(),
                Type = ResponseType.COMMAND_RESPONSE_TYPE_RESULT
            };
        }
    }
}
