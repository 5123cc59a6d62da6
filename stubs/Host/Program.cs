// Stand-in for the Goujianwu add-in, which loads the plug-in.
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
