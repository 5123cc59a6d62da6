/*
 * Runs the upgrade plug-in's Begin against the host container and checks which helper program
 * starts, and with what command line, by waiting for a "<program>.started" file in a fresh runtime
 * folder. The cases vary the supplied newest version, whether the upgrade program exists in the
 * installation folder, and whether the registry holds a Path value.
 */
using Braletor.Goujianwu.Core.Config;
using Braletor.Goujianwu.Upgrade;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Braletor.Goujianwu.Tests
{
    public class GoujianwuUpgradePluginTests
    {
        /// <summary>
        /// Polls up to 30 times with 100 ms pauses, about three seconds, then checks once more and
        /// returns that last result.
        /// </summary>
        static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 30 && !condition(); i++)
            {
                Thread.Sleep(100);
            }

            return condition();
        }

        static string Begin(string newestVersion, string program, string installationPath)
        {
            // A new GUID folder per call keeps one run from seeing another run's marker files.
            var runtimePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Assert.True(new GoujianwuUpgradePlugin().Begin(Host.Program.CreateContainer(installationPath, runtimePath, newestVersion)));
            var started = Path.Combine(runtimePath, program + ".started");
            // Waits for the marker to exist and be non-empty so a half-written file is not read;
            // gives null when nothing appears in time.
            return WaitFor(() => File.Exists(started) && new FileInfo(started).Length > 0) ? File.ReadAllText(started) : null;
        }

        [Theory]
        [InlineData("9.0", true)]
        [InlineData("0.1", false)]
        [InlineData(null, false)]
        public void UpgradeStartsWhenOnAndNewer(string newestVersion, bool started)
        {
            var expected = "GoujianwuUpgrade.exe -v 2020 -q -r " + typeof(GoujianwuUpgradePlugin).Assembly.GetName().Version + "\n";
            Assert.Equal(started ? expected : null, Begin(newestVersion, "GoujianwuUpgrade.exe", AppDomain.CurrentDomain.BaseDirectory));
        }

        [Fact]
        public void MissingUpgradeProgramIsLogged()
        {
            var log = new StringWriter();
            Trace.Listeners.Add(new TextWriterTraceListener(log));
            // The temp folder holds no GoujianwuUpgrade.exe, so CopyFileToRuntimeFolder skips the
            // copy yet still returns the target path, and no marker should appear.
            Assert.Null(Begin("9.0", "GoujianwuUpgrade.exe", Path.GetTempPath()));
            Assert.True(WaitFor(() => log.ToString().Contains("Cannot find program GoujianwuUpgrade.exe")));
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("/opt/Goujianwu", false)]
        public void RegistrationStartsWithoutPath(string path, bool started)
        {
            // Passing false makes the delete a no-op when the key is absent, so every case starts
            // without a registered Path.
            Registry.CurrentUser.DeleteSubKey(RegistryManager.KeyName, false);
            if (path != null)
            {
                Registry.CurrentUser.CreateSubKey(RegistryManager.KeyName).SetValue("Path", path);
            }

            // Upgrading is off here because the newest version is null; the setter is expected
            // only when no Path is registered, and its expected line has nothing after the program
            // name but a space.
            Assert.Equal(started ? "RegisterKeySetter.exe \n" : null, Begin(null, "RegisterKeySetter.exe", AppDomain.CurrentDomain.BaseDirectory));
            Registry.CurrentUser.DeleteSubKey(RegistryManager.KeyName, false);
        }
    }
}
