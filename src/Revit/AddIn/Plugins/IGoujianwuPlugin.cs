using Braletor.Goujianwu.Tools.IoC.Interfaces;

namespace Braletor.Goujianwu.Revit.AddIn.Plugins
{
    /// <summary>
    /// 插件：依次调用 Begin（初始化之前）、Initialize、End（初始化之后）
    /// </summary>
    public interface IGoujianwuPlugin
    {
        bool Begin(IContainer container);

        bool Initialize(IContainer container);

        bool End(IContainer container);
    }
}
