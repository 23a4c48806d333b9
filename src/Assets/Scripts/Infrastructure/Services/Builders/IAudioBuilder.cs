/*
 * Builder that adds a Build overload taking a SceneID, next to the inherited parameterless Build.
 */
using Assets.Scripts.Data.Enums;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.Builders
{
    public interface IAudioBuilder : IBuilder
    {
        GameObject Build(SceneID sceneID);
    }
}
