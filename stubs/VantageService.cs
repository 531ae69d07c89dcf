// Stand-in for the Lenovo Vantage service SDK (the host's library, Lenovo.Vantage.Addin and
// Lenovo.VantageService.Utilities): only the members that the add-in and its host call.
using Newtonsoft.Json;
using System;

namespace Lenovo.Vantage.Addin
{
    public interface IAddin
    {
        string Name { get; }

        Lenovo.VantageService.Utilities.Contract.Response HandleRequest(Lenovo.VantageService.Utilities.Contract.Request req, Action<Lenovo.VantageService.Utilities.Contract.Response> progressCallback);
    }
}

namespace Lenovo.VantageService.Utilities.Addin
{
    public abstract class AddinBase : Lenovo.Vantage.Addin.IAddin
    {
        public abstract string Name { get; }

        public abstract Lenovo.VantageService.Utilities.Contract.Response HandleRequest(Lenovo.VantageService.Utilities.Contract.Request req, Action<Lenovo.VantageService.Utilities.Contract.Response> progressCallback);
    }
}

namespace Lenovo.VantageService.Utilities.Contract
{
    public class Request
    {
        public string Contract { get; set; }

        public string Command { get; set; }

        public string Payload { get; set; }
    }

    public class Response
    {
        public int ErrorCode { get; set; }

        public string ErrorDesc { get; set; }

        public string Payload { get; set; }

        public ResponseType Type { get; set; }
    }

    public enum ResponseType
    {
        COMMAND_RESPONSE_TYPE_NONE,
        COMMAND_RESPONSE_TYPE_RESULT
    }
}

namespace Lenovo.VantageService.Utilities.LogUtil
{
    public static class Logger
    {
        public static void Debug(string message) => Write("DEBUG", message);

        public static void Info(string message) => Write("INFO", message);

        public static void Warn(string message) => Write("WARN", message);

        public static void Error(string message) => Write("ERROR", message);

        private static void Write(string level, string message)
        {
            Console.Error.WriteLine(level + " " + message);
        }
    }
}

namespace Lenovo.VantageService.Utilities.SerializeUtil
{
    public class Serialization<T>
    {
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static T FromJson(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
