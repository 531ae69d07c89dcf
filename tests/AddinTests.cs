/*
 * Tests the add-in through the same MEF export the host uses, with no progress callback, and the
 * other test classes call Send here so that every test talks to this one shared instance. An
 * unknown contract and an unknown command of a known contract both answer error code 404, with the
 * description built as "<contract>-<command> is not supported".
 */
using Lenovo.Vantage.Addin;
using Lenovo.VantageService.Utilities.Contract;
using System.ComponentModel.Composition.Hosting;
using WeltaDor.Entry;
using Xunit;

namespace WeltaDor.Tests
{
    public class AddinTests
    {
        // The add-in as the host gets it, once: the MEF export of WeltaDor.dll.
        private static readonly IAddin Addin = new CompositionContainer(new AssemblyCatalog(typeof(AddinEntry).Assembly)).GetExportedValue<IAddin>();

        /// <summary>
        /// The payload defaults to an empty JSON object, the same value the host sends for a line
        /// with no payload.
        /// </summary>
        public static Response Send(string contract, string command, string payload = "{}")
        {
            return Addin.HandleRequest(new Request { Contract = contract, Command = command, Payload = payload }, null);
        }

        [Fact]
        public void UnknownContractOrCommandAnswers404()
        {
            var noContract = Send("No.Such", "GetStatus");
            Assert.Equal(404, noContract.ErrorCode);
            Assert.Equal("No.Such-GetStatus is not supported", noContract.ErrorDesc);

            var noCommand = Send("Smart.Appearance", "Nope");
            Assert.Equal(404, noCommand.ErrorCode);
            Assert.Equal("Smart.Appearance-Nope is not supported", noCommand.ErrorDesc);
        }
    }
}
