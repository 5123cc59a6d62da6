/*
 * A plugin that runs when the host starts. It can start an upgrade check in the background, which
 * launches an upgrade executable when a newer version is reported. It also launches a registry key
 * setter program when the registered path is blank. All services are read from the container
 * passed to Begin, so Begin must run before any other member uses them. Initialize and End do
 * nothing and report success. VerifyFiles downloads a manifest and copies any files missing from
 * the installation into the runtime folder.
 */
using Braletor.Goujianwu.Core.Config;
using Braletor.Goujianwu.Core.Folders;
using Braletor.Goujianwu.Core.Interfaces;
using Braletor.Goujianwu.Core.Manifest;
using Braletor.Goujianwu.Revit.AddIn.Plugins;
using Braletor.Goujianwu.Tools.IoC.Interfaces;
using Braletor.Goujianwu.Tools.Logger;
using Braletor.Goujianwu.Tools.Serialization;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Braletor.Goujianwu.Upgrade
{
    public class GoujianwuUpgradePlugin : LogObject, IGoujianwuPlugin
    {
        /// <summary>
        /// Set only by Begin. The three properties below resolve their service from it on every
        /// read and cannot work while it is unset.
        /// </summary>
        IContainer Container { get; set; }

        IApplicationService ApplicationService
        {
            get
            {
                return this.Container.GetService<IApplicationService>();
            }
        }

        /// <summary>
        /// Supplies the EnableAutoUpgrade switch that Begin reads.
        /// </summary>
        GlobalMeta Meta
        {
            get
            {
                return this.Container.GetService<GlobalMeta>();
            }
        }

        IRuntime Runtime
        {
            get
            {
                return this.Container.GetService<IRuntime>();
            }
        }
        /// <summary>
        /// 初始化之前
        /// </summary>
        public bool Begin(IContainer container)
        {
            this.Container = container;
            // Both called methods catch their own exceptions, so this catch mostly sees failures
            // from resolving Meta. Those make Begin return false.
            try
            {
                // 检查是否升级
                if (this.Meta.EnableAutoUpgrade)
                {
                    this.CheckUpgrade();
                }

                // Runs whether or not auto upgrade is enabled. It does not wait for the upgrade
                // check, whose continuation finishes later.
                this.CheckRegisterPath();
                return true;
            }
            catch (System.Exception ex)
            {
                this.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// 初始化之后
        /// </summary>
        public bool End(IContainer container)
        {
            return true;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public bool Initialize(IContainer container)
        {
            return true;
        }

        /// <summary>
        /// 检查注册信息是否正确
        /// </summary>
        void CheckRegisterPath()
        {
            try
            {
                // A null, empty or whitespace path counts as not registered and starts the key
                // setter program.
                if (String.IsNullOrWhiteSpace(RegistryManager.Manager.Path))
                {
                    this.ProcessCheckRegisterKeyProgram();
                }
            }
            catch (System.Exception ex)
            {
                this.Error(ex);
            }
        }

        /// <summary>
        /// 检查是否升级
        /// </summary>
        void CheckUpgrade()
        {
            try
            {
                // The catch below only covers starting the check. The continuation runs later,
                // after the returned task completes, outside this try.
                this.ApplicationService.CheckUpgrade().ContinueWith((upgrade) =>
                 {
                     // An upgrade starts only when the call succeeded and the returned data
                     // reports an upgrade.
                     if (upgrade.Result.Result == Tools.Basic.Result.Success && upgrade.Result.Data.HasUpgrade)
                     {
                         this.Logger.Info("Check Upgrade");
                         this.Info("start up upgrade.exe:\r\n-v " + this.Runtime.GetAppVersion() + " -q -r " + this.Runtime.GetGoujianwuVersion());

                         // With app version 2019 and Goujianwu version 1.2, the arguments are "-v
                         // 2019 -q -r 1.2".
                         this.ProcessUpgradeProgram("-v " + this.Runtime.GetAppVersion() + " -q -r " + this.Runtime.GetGoujianwuVersion());
                     }
                 });
            }
            catch (System.Exception ex)
            {
                this.Error(ex);
            }
        }
        void ProcessCheckRegisterKeyProgram()
        {
            // Only the file name of the configured program path is passed. The copy helper returns
            // the path used inside the runtime folder.
            var programPath = this.Runtime.CopyFileToRuntimeFolder(new FileInfo(ProgramFolder.Default.RegisterKeySetter).Name, true);
            // Logs the error and returns, instead of starting a process, when the copied file is
            // not there.
            if (!File.Exists(programPath))
            {
                this.Error("Cannot find program RegisterKeySetter.exe");
                return;
            }

            // Starts the program and does not wait for it to exit.
            new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = programPath,
                    Arguments = String.Empty,
                }
            }.Start();
        }
        /// <summary>
        /// 启动升级程序
        /// </summary>
        void ProcessUpgradeProgram(string arguments)
        {
            // Same copy-then-check pattern as the key setter, applied to the upgrade program.
            var programPath = this.Runtime.CopyFileToRuntimeFolder(new FileInfo(ProgramFolder.Default.Upgrade).Name, true);
            if (!File.Exists(programPath))
            {
                this.Error("Cannot find program GoujianwuUpgrade.exe to carry out upgrade operation");
                return;
            }

            new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = programPath,
                    Arguments = arguments,
                }
            }.Start();
        }

        /// <summary>
        /// 检查文件更新
        /// </summary>
        /// <param name="downloadHost"></param>
        void VerifyFiles(String downloadHost)
        {
            // The work runs on a background task, so VerifyFiles returns at once and reports
            // failures only through the log.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        // With version 1.2, the manifest is read from downloadHost + "/1.2/" +
                        // ManifestName.
                        string downloadPath = downloadHost + "/" + this.Runtime.GetGoujianwuVersion() + "/" + CargoManifest.ManifestName;
                        var cargoManifestBuffers = client.DownloadData(downloadPath);
                        var jsonSerializer = JsonSerializer.GetSerializer(JsonSerializeType.DataContract);
                        var manifest =
                            jsonSerializer.Deserialize<CargoManifest>(Encoding.UTF8.GetString(cargoManifestBuffers));

                        // Each file has its own try, so one failed entry is logged and the loop
                        // goes on with the next.
                        foreach (var file in manifest.Files)
                        {
                            try
                            {
                                // FileName is joined to the installation path with no separator
                                // added. A file that already exists there is skipped.
                                if (File.Exists(this.Runtime.GetInstallationPath() + file.FileName))
                                {
                                    continue;
                                }

                                // "\bin\a.dll" gives "a.dll". A name with no backslash gives
                                // LastIndexOf -1, so the whole name is kept.
                                var fileName = file.FileName.Substring(file.FileName.LastIndexOf('\\') + 1);

                                var unReplacedFilePath = this.Runtime.GetRuntimePath()
                                    + "/" + fileName;

                                // With version 1.2 and entry "\bin\a.dll", the URL is downloadHost
                                // + "/1.2\bin\a.dll".
                                var unReplacedFileDownloadPath = downloadHost + "/" + this.Runtime.GetGoujianwuVersion() + file.FileName;

                                // The file goes into the runtime folder, not the installation
                                // folder, and is not fetched again if a copy is already there.
                                if (!File.Exists(unReplacedFilePath))
                                {
                                    client.DownloadFile(unReplacedFileDownloadPath, unReplacedFilePath);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                this.Error("Error verifying file " + file.FileName);
                                this.Error(ex);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    this.Error("Error verifying files");
                    this.Error(ex);
                }
            });
        }
    }
}
