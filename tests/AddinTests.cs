using Lenovo.Vantage.Addin;
using Lenovo.VantageService.Utilities.Contract;
using System.ComponentModel.Composition.Hosting;
using WeltaDor.Entry;
using Xunit;

namespace WeltaDor.Tests
{
    public class AddinTests
    {
        // The add-in as the host gets it: the MEF export of WeltaDor.dll.
        public static Response Send(string contract, string command, string payload = "{}")
        {
            var container = new CompositionContainer(new AssemblyCatalog(typeof(AddinEntry).Assembly));
            var addin = container.GetExportedValue<IAddin>();
            return addin.HandleRequest(new Request { Contract = contract, Command = command, Payload = payload }, null);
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
