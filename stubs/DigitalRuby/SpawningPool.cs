// Stand-in for the asset-store SpawningPool: CreateFromCache instantiates the prefab that its key
// names under src/Resources, with no pooling.
using UnityEngine;

namespace DigitalRuby.Pooling
{
    public static class SpawningPool
    {
        public static GameObject CreateFromCache(string key)
        {
            GameObject prefab = Resources.Load<GameObject>(key);
            return prefab == null ? null : Object.Instantiate(prefab);
        }
    }
}
