// Stand-in for PoolManager (PathologicalGames): named pools of prefab instances. A scene builder creates a pool with
// PoolManager.Pools.Create(name) and adds prefabs with pool.AddPrefab(prefab); Spawn(name[, parent]) reuses a
// despawned instance of that prefab or clones it; Despawn deactivates the instance and puts it back under the pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    // The live pools by name; pools whose GameObject was destroyed (with their scene) drop out.
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        // Makes a scene object named poolName that holds the pool and its despawned instances.
        public SpawnPool Create(string poolName)
        {
            var go = new GameObject(poolName);
            SpawnPool pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        public SpawnPool this[string poolName]
        {
            get
            {
                DropDestroyed();
                SpawnPool pool;
                if (!pools.TryGetValue(poolName, out pool))
                    throw new KeyNotFoundException("There is no pool named '" + poolName + "'");
                return pool;
            }
        }

        public bool ContainsKey(string poolName)
        {
            DropDestroyed();
            return pools.ContainsKey(poolName);
        }

        void DropDestroyed()
        {
            var dead = new List<string>();
            foreach (var pair in pools)
                if (pair.Value == null)
                    dead.Add(pair.Key);
            foreach (string name in dead)
                pools.Remove(name);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
        readonly Dictionary<Transform, string> spawned = new Dictionary<Transform, string>(ReferenceEqualityComparer.Instance);

        // Adds a prefab (normally an asset) that Spawn finds by the prefab's name.
        public void AddPrefab(GameObject prefab)
        {
            prefabs[prefab.name] = prefab.transform;
            if (!despawned.ContainsKey(prefab.name))
                despawned[prefab.name] = new List<Transform>();
        }

        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, null);
        }

        // The instance keeps the prefab's name and local position, rotation and scale, sits under parent (or the
        // pool when parent is null) and is active.
        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform prefab;
            if (!prefabs.TryGetValue(prefabName, out prefab) || prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named '" + prefabName + "'");
                return null;
            }
            List<Transform> free = despawned[prefabName];
            Transform inst = null;
            while (inst == null && free.Count > 0)
            {
                inst = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
            Transform target = parent != null ? parent : transform;
            if (inst == null)
            {
                inst = Object.Instantiate(prefab.gameObject, target).transform;
                inst.name = prefab.name;
            }
            else
            {
                inst.SetParent(target, false);
                inst.localPosition = prefab.localPosition;
                inst.localRotation = prefab.localRotation;
                inst.localScale = prefab.localScale;
            }
            spawned[inst] = prefabName;
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform inst)
        {
            Despawn(inst, null);
        }

        // Deactivates the instance and keeps it for reuse under parent (or the pool when parent is null).
        public void Despawn(Transform inst, Transform parent)
        {
            string prefabName;
            if (inst == null || !spawned.TryGetValue(inst, out prefabName))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (inst == null ? "null" : inst.name) + " was not spawned by this pool");
                return;
            }
            spawned.Remove(inst);
            inst.gameObject.SetActive(false);
            inst.SetParent(parent != null ? parent : transform, false);
            despawned[prefabName].Add(inst);
        }
    }
}
