/*
 * Service that produces a GameObject from a parameterless Build call.
 */
using Assets.Scripts.Infrastructure.Services;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services
{
    public interface IBuilder : IService
    {
        GameObject Build();
    }
}
