/*
 * Runs the Productivity.Utility contract on a desktop, and Send fails any answer whose error code
 * is not 0 before it parses the payload JSON. The reset test changes PATH, so it expects the reset
 * flow to be found only through an ms-settings:recovery file on PATH. The logo tests send the
 * dialog request on a background task, find the dialog's window by its title with xdotool, and
 * type into it.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace WeltaDor.Tests
{
    // Needs stubs/bin on PATH and a display (xvfb-run), as the README's test command gives.
    public class ProductivityTests
    {
        private static JObject Send(string command, string payload = "{}")
        {
            var response = AddinTests.Send("Productivity.Utility", command, payload);
            Assert.Equal(0, response.ErrorCode);
            return JObject.Parse(response.Payload);
        }

        [Fact]
        public void ResetSystemStartsTheResetFlowWhenWindowsHasIt()
        {
            Assert.True((bool)Send("Do-ResetSystem")["result"]);

            string path = Environment.GetEnvironmentVariable("PATH");
            // Keeps only the PATH entries that hold no file named ms-settings:recovery, splitting
            // on ':' as Unix does.
            string withoutStubs = string.Join(":", path.Split(':').Where(dir => !File.Exists(Path.Combine(dir, "ms-settings:recovery"))));
            Environment.SetEnvironmentVariable("PATH", withoutStubs);
            try
            {
                Assert.False((bool)Send("Do-ResetSystem")["result"]);
            }
            finally
            {
                // PATH is restored in finally, so a failed assertion cannot leave later tests
                // without the stubs.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        private static string Xdotool(string args)
        {
            using (var process = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = process.StandardOutput.ReadToEnd();
                // Output is read to the end before waiting, so a full pipe cannot block xdotool,
                // and a run longer than 10 seconds fails the test.
                Assert.True(process.WaitForExit(10000), "xdotool " + args);
                return output.Trim();
            }
        }

        // Opens the dialog, presses the keys in its window, and answers the chosen path.
        private static string SelectLogo(params string[] keys)
        {
            // A fresh GUID makes the title unique, so the search cannot match another window.
            string title = "WeltaDor logo " + Guid.NewGuid();
            var answer = Task.Run(() => Send("Do-SelectLogoDlg", new JObject { ["title"] = title, ["filter"] = "Images|*.png" }.ToString()));
            string window = "";
            // Polls every 200 ms, up to 100 times (about 20 seconds), and stops early if the
            // request has already finished, in which case no window is found and the next
            // assertion fails.
            for (int i = 0; i < 100 && window == "" && !answer.IsCompleted; i++)
            {
                Task.Delay(200).Wait();
                window = Xdotool("search --name \"" + title + "\"");
            }
            Assert.NotEqual("", window);
            Xdotool("windowfocus --sync " + window);
            foreach (string key in keys)
            {
                Xdotool(key);
            }
            Assert.True(answer.Wait(20000), "the dialog did not close");
            return (string)answer.Result["filePath"];
        }

        [Fact]
        public void SelectLogoDlgAnswersTheChosenFile()
        {
            string logo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            File.WriteAllText(logo, "");
            try
            {
                Assert.Equal(logo, SelectLogo("type --delay 20 " + logo, "key Return"));
            }
            finally
            {
                File.Delete(logo);
            }
            // Escape cancels the dialog, and the add-in answers the cancel with an empty path.
            Assert.Equal("", SelectLogo("key Escape"));
        }
    }
}
