/*
 * Instantiates GameObjects either from prefabs loaded by Resources path or from prefab references
 * passed in, optionally under a parent and at a world position. Overloads that take a position
 * always use identity rotation, while the others keep the prefab's own rotation. Each path-based
 * call loads the resource again, since nothing is cached here.
 */
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services
{
    public class Factory : IService
    {
        public GameObject Create(string path)
            => Object.Instantiate(Resources.Load<GameObject>(path));

        public GameObject Create(string path, Transform parent)
            => Object.Instantiate(Resources.Load<GameObject>(path), parent);

        public GameObject Create(string path, Vector3 position)
            => Object.Instantiate(Resources.Load<GameObject>(path), position, Quaternion.identity);

        public GameObject Create(string path, Transform parent, Vector3 position)
            => Object.Instantiate(Resources.Load<GameObject>(path), position, Quaternion.identity, parent);

        public GameObject Create(Transform prefab)
            => Object.Instantiate(prefab.gameObject);

        public GameObject Create(Transform prefab, Vector3 position)
            => Object.Instantiate(prefab.gameObject, position, Quaternion.identity);

        public GameObject Create(GameObject prefab, Transform parent, Vector3 position)
            => Object.Instantiate(prefab, position, Quaternion.identity, parent);
    }
}
