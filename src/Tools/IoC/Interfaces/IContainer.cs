/*
 * Resolves a service instance by its type.
 */
namespace Braletor.Goujianwu.Tools.IoC.Interfaces
{
    public interface IContainer
    {
        T GetService<T>();
    }
}
