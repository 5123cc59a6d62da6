// Stand-in for the Goujianwu add-in's IoC container.
using Braletor.Goujianwu.Tools.IoC.Interfaces;
using System;
using System.Collections.Generic;

namespace Host
{
    public class Container : IContainer
    {
        Dictionary<Type, object> Services { get; } = new Dictionary<Type, object>();

        public void Register<T>(T service)
        {
            this.Services[typeof(T)] = service;
        }

        public T GetService<T>()
        {
            return (T)this.Services[typeof(T)];
        }
    }
}
