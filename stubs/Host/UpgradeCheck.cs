// Stand-in for the Goujianwu server's upgrade check.
using Braletor.Goujianwu.Core.Interfaces;
using Braletor.Goujianwu.Tools.Basic;
using System;
using System.Threading.Tasks;

namespace Host
{
    public class UpgradeCheck : IApplicationService
    {
        public UpgradeCheck(IRuntime runtime, string newestVersion)
        {
            this.Runtime = runtime;
            this.NewestVersion = newestVersion;
        }

        IRuntime Runtime { get; }

        string NewestVersion { get; }

        public Task<ResultData<UpgradeInfo>> CheckUpgrade()
        {
            var hasUpgrade = new Version(this.NewestVersion) > new Version(this.Runtime.GetGoujianwuVersion());
            return Task.FromResult(new ResultData<UpgradeInfo>
            {
                Result = Result.Success,
                Data = new UpgradeInfo { HasUpgrade = hasUpgrade },
            });
        }
    }
}
