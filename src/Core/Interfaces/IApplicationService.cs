/*
 * Declares an asynchronous upgrade check whose result pairs a Success or Failure outcome with
 * UpgradeInfo saying whether an upgrade is available.
 */
using Braletor.Goujianwu.Tools.Basic;
using System.Threading.Tasks;

namespace Braletor.Goujianwu.Core.Interfaces
{
    public interface IApplicationService
    {
        Task<ResultData<UpgradeInfo>> CheckUpgrade();
    }

    public class UpgradeInfo
    {
        public bool HasUpgrade { get; set; }
    }
}
