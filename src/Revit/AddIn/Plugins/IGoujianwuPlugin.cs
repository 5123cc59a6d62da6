/*
 * Defines a plug-in lifecycle of Begin, Initialize and End, each given the service container and
 * reporting success as a bool.
 */
using Braletor.Goujianwu.Tools.IoC.Interfaces;

namespace Braletor.Goujianwu.Revit.AddIn.Plugins
{
    public interface IGoujianwuPlugin
    {
        bool Begin(IContainer container);

        bool Initialize(IContainer container);

        bool End(IContainer container);
    }
}
