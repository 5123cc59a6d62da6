/*
 * Abstracts the host environment: version strings, the installation and runtime folders, and
 * copying a named file into the runtime folder.
 */
namespace Braletor.Goujianwu.Core.Interfaces
{
    public interface IRuntime
    {
        /// <summary>
        /// Revit 版本
        /// </summary>
        string GetAppVersion();

        string GetGoujianwuVersion();

        string GetInstallationPath();

        string GetRuntimePath();

        string CopyFileToRuntimeFolder(string fileName, bool overwrite);
    }
}
