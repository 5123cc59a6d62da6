// Stand-in for the Goujianwu add-in: joins the plug-in's services and calls Begin, Initialize and End as the add-in does.
using Braletor.Goujianwu.Core.Config;
using Braletor.Goujianwu.Core.Interfaces;
using Braletor.Goujianwu.Upgrade;
using System;
using System.Diagnostics;
using System.IO;

namespace Host
{
    public class Program
    {
        /// <summary>
        /// Host.exe [newest version]：给出版本时开启自动升级
        /// </summary>
        static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            var container = CreateContainer(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(Path.GetTempPath(), "Goujianwu"), args.Length > 0 ? args[0] : null);
            var plugin = new GoujianwuUpgradePlugin();
            Console.WriteLine("Begin: " + plugin.Begin(container));
            Console.WriteLine("Initialize: " + plugin.Initialize(container));
            Console.WriteLine("End: " + plugin.End(container));
            Console.ReadLine();
        }

        public static Container CreateContainer(string installationPath, string runtimePath, string newestVersion)
        {
            var container = new Container();
            var runtime = new Runtime(installationPath, runtimePath);
            container.Register(new GlobalMeta { EnableAutoUpgrade = newestVersion != null });
            container.Register<IRuntime>(runtime);
            container.Register<IApplicationService>(new UpgradeCheck(runtime, newestVersion));
            return container;
        }
    }
}
