/*
 * Checks the Smart.Appearance contract against the app-service stub, where creating an app's
 * uninstall key is enough for the add-in to find that app. xUnit calls Dispose after each test,
 * which deletes both keys, so every test starts with nothing installed. Blur state lives in the
 * stub's static per-package dictionary for the whole process, so a toggle in one test carries over
 * into the next, and the tests read the current switch instead of assuming it is off, while the
 * level stays at the stub's default of 50.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using Xunit;

namespace WeltaDor.Tests
{
    // Installs LSA or LSM by their uninstall keys in Mono's registry store (MONO_REGISTRY_PATH).
    public class SmartAppearanceTests : IDisposable
    {
        private const string Uninstall = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string LSA = Uninstall + "{13E9CBF6-6E32-40D0-874A-018DFEFB0851}_is1";
        private const string LSM = Uninstall + "{25FB0D7A-ED1B-4663-809E-A54E8A4274B0}_is1";

        private static void Install(string key)
        {
            // CreateSubKey returns the opened key, which is closed at once because only the key's
            // existence matters.
            Registry.LocalMachine.CreateSubKey(key).Close();
        }

        public void Dispose()
        {
            // The false argument makes a missing key no error, since some tests install only one
            // app or none.
            Registry.LocalMachine.DeleteSubKey(LSA, false);
            Registry.LocalMachine.DeleteSubKey(LSM, false);
        }

        private static JObject Send(string command)
        {
            var response = AddinTests.Send("Smart.Appearance", command);
            Assert.Equal(0, response.ErrorCode);
            return JObject.Parse(response.Payload);
        }

        [Fact]
        public void GetAppVersionAnswersTheInstalledApp()
        {
            Install(LSA);
            var info = Send("GetAppVersion");
            Assert.Equal("LSA", (string)info["appName"]);
            Assert.Equal("Success", (string)info["result"]);
            Assert.True((bool)info["isNewVersion"]);
            Assert.Equal("1.0.0.0", (string)info["appVersion"]);
        }

        [Fact]
        public void GetBlurStatusAnswersTheAppsLevel()
        {
            Install(LSA);
            var status = Send("GetBlurStatus");
            Assert.Equal("Success", (string)status["result"]);
            Assert.Equal(50, (int)status["blurValue"]);
        }

        [Fact]
        public void ToggleBlurSwitchFlipsTheBlur()
        {
            Install(LSA);
            bool before = (bool)Send("GetBlurStatus")["isBlur"];
            var toggled = Send("ToggleBlurSwitch");
            Assert.True((bool)toggled["isSuccess"]);
            // A toggle answers with the new state, so the result is the opposite of the state read
            // before it.
            Assert.Equal(before ? "BlurOff" : "BlurOn", (string)toggled["result"]);
            Assert.Equal(!before, (bool)Send("GetBlurStatus")["isBlur"]);
        }

        [Fact]
        public void GetStatusCarriesVersionAndBlur()
        {
            Install(LSA);
            bool isBlur = (bool)Send("GetBlurStatus")["isBlur"];
            var status = Send("GetStatus");
            Assert.Equal("1.0.0.0", (string)status["appVersion"]);
            Assert.True((bool)status["isNewVersion"]);
            Assert.Equal(isBlur, (bool)status["isBlur"]);
            Assert.Equal(50, (int)status["blurValue"]);
        }

        [Fact]
        public void NothingInstalledAnswersNoApp()
        {
            var info = Send("GetAppVersion");
            Assert.False((bool)info["isNewVersion"]);
            Assert.Equal("", (string)info["appVersion"]);
            Assert.Equal("", (string)info["appName"]);
            // Even with no app installed, every command answers error code 0, with false, empty or
            // zero fields.
            Assert.False((bool)Send("GetBlurStatus")["isBlur"]);
            Assert.False((bool)Send("ToggleBlurSwitch")["isSuccess"]);
            var status = Send("GetStatus");
            Assert.False((bool)status["isNewVersion"]);
            Assert.False((bool)status["isBlur"]);
            Assert.Equal(0, (int)status["blurValue"]);
        }

        [Fact]
        public void SmartMeetingIsAskedBeforeSmartAppearance()
        {
            Install(LSA);
            Install(LSM);
            // With both apps installed, LSM is reported, so the add-in looks for Smart Meeting
            // first.
            Assert.Equal("LSM", (string)Send("GetAppVersion")["appName"]);
        }
    }
}
