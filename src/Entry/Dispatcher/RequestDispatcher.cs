/*
 * Routes each incoming request to a handler with a two-level lookup: the contract name picks an
 * inner table, and the command name picks a CommandHandler. That handler receives the raw payload
 * and the progress callback and produces the Response. A lookup miss, or any exception thrown
 * during dispatch, becomes an error response instead of propagating.
 */
using Lenovo.VantageService.Utilities.Contract;
using WeltaDor.ContractHandlers;
using System;
using System.Collections.Generic;

namespace WeltaDor.Entry.Dispatcher
{
    public static class RequestDispatcher
    {
        /// <summary>
        /// Keys use the default ordinal, case-sensitive comparer. For example, contract
        /// Productivity.Utility with command Do-ResetSystem reaches
        /// ProductivityHandler.ResetSystem, while do-resetsystem gets a 404 reply.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, CommandHandler>> ContractHandlerMap = new Dictionary<string, Dictionary<string, CommandHandler>>
        {
            #region Smart.Appearance
            { "Smart.Appearance", new Dictionary<string, CommandHandler>
                {
                    { "ToggleBlurSwitch", SmartAppHandler.ToggleBlurSwitch },
                    { "GetBlurStatus", SmartAppHandler.GetBlurStatus },
                    { "GetAppVersion", SmartAppHandler.GetAppVersion },
                    { "GetStatus", SmartAppHandler.GetStatus }
                }
            },
            #endregion
            #region Productivity.Utility
            { "Productivity.Utility", new Dictionary<string, CommandHandler>
                {
                    { "Do-ResetSystem", ProductivityHandler.ResetSystem },
                    { "Do-SelectLogoDlg", ProductivityHandler.SelectLogoDlg }
                }
            }
            #endregion
        };

        public static Response HandleRequest(Request req, Action<Response>? progressCallback = null)
        {
            try
            {
                // An unknown contract and an unknown command give the same 404 text, e.g. Foo-Bar
                // is not supported.
                if (!ContractHandlerMap.ContainsKey(req.Contract))
                    return new Response() { ErrorDesc = $"{req.Contract}-{req.Command} is not supported", ErrorCode = 404, Type = default(ResponseType) };//No Contract found!
                if (!ContractHandlerMap[req.Contract].ContainsKey(req.Command))
                    return new Response() { ErrorDesc = $"{req.Contract}-{req.Command} is not supported", ErrorCode = 404, Type = default(ResponseType) };//No command found!
                return ContractHandlerMap[req.Contract][req.Command].Invoke(req.Payload, progressCallback);
            }
            catch (Exception ex)
            {
                // Covers handler failures and also a null contract or command, since the
                // dictionary lookup throws on those. The exception's HResult becomes the error
                // code.
                return new Response { ErrorCode = ex.HResult, ErrorDesc = ex.Message };//Catch error and response global error.
            }
        }
    }
}
