// Stand-in for the Goujianwu add-in's runtime.
using Braletor.Goujianwu.Core.Interfaces;
using Braletor.Goujianwu.Upgrade;
using System.IO;

namespace Host
{
    public class Runtime : IRuntime
    {
        public Runtime(string installationPath, string runtimePath)
        {
            this.InstallationPath = installationPath;
            this.RuntimePath = runtimePath;
        }

        string InstallationPath { get; }

        string RuntimePath { get; }

        public string GetAppVersion()
        {
            return "2020";
        }

        public string GetGoujianwuVersion()
        {
            return typeof(GoujianwuUpgradePlugin).Assembly.GetName().Version.ToString();
        }

        public string GetInstallationPath()
        {
            return this.InstallationPath;
        }

        public string GetRuntimePath()
        {
            return this.RuntimePath;
        }

        public string CopyFileToRuntimeFolder(string fileName, bool overwrite)
        {
            var source = Path.Combine(this.InstallationPath, fileName);
            var target = Path.Combine(Directory.CreateDirectory(this.RuntimePath).FullName, fileName);
            if (File.Exists(source))
            {
                File.Copy(source, target, overwrite);
            }

            return target;
        }
    }
}
