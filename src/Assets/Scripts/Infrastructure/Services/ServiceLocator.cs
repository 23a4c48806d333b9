using System;
using System.Collections.Generic;

namespace Assets.Scripts.Infrastructure.Services
{
    /// <summary>
    /// Holds one instance per service type, registered at boot and fetched by type.
    /// </summary>
    public class ServiceLocator
    {
        private Dictionary<Type, IService> _services = new Dictionary<Type, IService>();

        public void RegisterService<T>(T service) where T : IService
        {
            _services[typeof(T)] = service;
        }

        public T GetService<T>() where T : IService =>
            (T)_services[typeof(T)];
    }
}
