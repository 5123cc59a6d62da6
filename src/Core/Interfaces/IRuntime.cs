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

        /// <summary>
        /// 把安装目录中的文件复制到运行目录，返回副本路径
        /// </summary>
        string CopyFileToRuntimeFolder(string fileName, bool overwrite);
    }
}
