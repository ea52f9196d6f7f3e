/*
 * Each named pool sits under this manager's transform and keeps two lists, so an object moves
 * between the spawned and free lists rather than being destroyed. CreatePoolInBattle must run
 * before objects are returned by pool name, or Unspawn finds no pool and only logs an error.
 * UnspawnObjectPoolWhenLeaveBattlefield deactivates every spawned object and keeps it for reuse.
 * ReleasePoolInBattle destroys the pools and empties the dictionary, so the next
 * CreatePoolInBattle rebuilds them from the config.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's object pools (Config/PoolConfig: a name, the prefab it is filled from, how many to make at
/// once). A spawned object is taken from the pool, or made when the pool is empty, and an unspawned one is
/// deactivated and kept for the next spawn.
/// </summary>
public class PoolManager : MonoSingleton<PoolManager>
{
    public class Pool
    {
        public readonly string name;
        private readonly GameObject prefab;
        private readonly Transform group;
        private readonly List<GameObject> free = new List<GameObject>();
        private readonly List<GameObject> spawned = new List<GameObject>();

        public Pool(string name, GameObject prefab, Transform parent, int preload)
        {
            this.name = name;
            this.prefab = prefab;
            // Each pool gets its own group object, and free objects are kept under it, so
            // destroying the group in Release takes all of them with it.
            group = new GameObject(name).transform;
            group.parent = parent;
            for (int i = 0; i < preload; i++)
            {
                // Preloaded objects are made and returned at once, so they start inactive in the
                // free list; a preload of 0 or less makes none.
                Unspawn(Make());
            }
        }

        public int SpawnedCount
        {
            get { return spawned.Count; }
        }

        GameObject Make()
        {
            GameObject go = (GameObject)Object.Instantiate(prefab);
            go.name = prefab.name;
            go.transform.parent = group;
            return go;
        }

        public GameObject Spawn(Vector3 position, Quaternion rotation)
        {
            GameObject go = null;
            // The last free entry is taken first. A destroyed object compares equal to null in
            // Unity, so the loop drops it and tries the next.
            while (go == null && free.Count > 0)
            {
                go = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
            if (go == null)
            {
                go = Make();
                // A new object is switched off first so that, like a reused one, it is only
                // activated after its pose is set.
                go.SetActive(false);
            }
            go.transform.position = position;
            go.transform.rotation = rotation;
            spawned.Add(go);
            go.SetActive(true);
            return go;
        }

        public void Unspawn(GameObject go)
        {
            // This guard makes a second Unspawn of the same object do nothing; otherwise it would
            // sit in the free list twice and be handed to two spawns.
            if (go == null || free.Contains(go))
            {
                return;
            }
            spawned.Remove(go);
            go.SetActive(false);
            // A spawned object may have been put under another parent; bringing it back under the
            // group lets Release destroy it with the group.
            if (go.transform.parent != group)
            {
                go.transform.parent = group;
            }
            free.Add(go);
        }

        public void UnspawnAll()
        {
            // The list is copied because Unspawn removes items from spawned while the loop runs.
            foreach (GameObject go in spawned.ToArray())
            {
                Unspawn(go);
            }
        }

        public void Release()
        {
            if (group != null)
            {
                Object.Destroy(group.gameObject);
            }
            // Spawned objects may lie outside the group, so each one is destroyed here; free
            // objects go with the group.
            foreach (GameObject go in spawned)
            {
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
            free.Clear();
            spawned.Clear();
        }
    }

    class PoolConfig
    {
        public string Name;
        public string Prefab;
        public int Preload;
    }

    public Dictionary<string, Pool> Pools = new Dictionary<string, Pool>();

    void Awake()
    {
        // The manager survives scene loads, so pools and delayed returns carry over between scenes
        // until ReleasePoolInBattle.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Makes the pools of the config that do not exist yet.</summary>
    public void CreatePoolInBattle()
    {
        foreach (PoolConfig config in ConfigDataHelper.ReadJson<List<PoolConfig>>("PoolConfig"))
        {
            // A name that is already pooled is skipped, so a second call keeps the existing
            // objects; with duplicate names in the config, the first entry wins.
            if (Pools.ContainsKey(config.Name))
            {
                continue;
            }
            GameObject prefab = MonoSingleton<ResourcePool>.inst.LoadResource(config.Prefab) as GameObject;
            // If the prefab fails to load as a GameObject, no pool is made, and later returns to
            // that name only log an error.
            if (prefab != null)
            {
                Pools[config.Name] = new Pool(config.Name, prefab, transform, config.Preload);
            }
        }
    }

    /// <summary>Destroys the battle's pools with every object in them.</summary>
    public void ReleasePoolInBattle()
    {
        foreach (Pool pool in Pools.Values)
        {
            pool.Release();
        }
        Pools.Clear();
    }

    /// <summary>Returns every spawned object to its pool.</summary>
    public void UnspawnObjectPoolWhenLeaveBattlefield()
    {
        foreach (Pool pool in Pools.Values)
        {
            pool.UnspawnAll();
        }
    }

    /// <summary>Returns the object to the named pool after the delay (at once for 0).</summary>
    public void Unspawn(string poolName, GameObject go, float delay)
    {
        Pool pool;
        if (!Pools.TryGetValue(poolName, out pool))
        {
            MyDebug.Debug.LogError("No pool " + poolName);
            return;
        }
        if (delay <= 0)
        {
            pool.Unspawn(go);
        }
        else
        {
            StartCoroutine(UnspawnLater(pool, go, delay));
        }
    }

    IEnumerator UnspawnLater(Pool pool, GameObject go, float delay)
    {
        // The pool was looked up when Unspawn was called, so the object goes back to that pool; an
        // object destroyed in the meantime compares as null and is ignored.
        yield return new WaitForSeconds(delay);
        pool.Unspawn(go);
    }
}
