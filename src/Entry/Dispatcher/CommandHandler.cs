/*
 * Defines the signature that the Response-returning handlers elsewhere match.
 */
using Lenovo.VantageService.Utilities.Contract;
using System;

namespace WeltaDor.Entry.Dispatcher
{
    public delegate Response CommandHandler(string payload, Action<Response> progressCallback = null);
}
