/*
 * Creates the top-level UI root object from its asset path, with no parent, and returns it.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.Builders
{
public class UIRootBuilder : IBuilder
{
    private Factory _factory;

    public UIRootBuilder(Factory factory)
    {
        _factory = factory;
    }

    public GameObject Build() =>
        _factory.Create(AssetPaths.UI_ROOT);

}
}
