/*
 * Groups per-prefab PrefabPool objects under one scene object, adding itself to ObjectPool.Pools
 * in Awake and removing itself in OnDestroy. Spawn finds the PrefabPool whose prefab GameObject
 * matches, or creates and preloads one on first use, then takes an instance from it, reparents it
 * and records it in _spawned. DeSpawn hands an instance back to the PrefabPool that holds it and
 * drops it from _spawned only when that pool reports success. So _spawned lists every instance
 * given out here that has not yet been returned.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpawnPool : MonoBehaviour
{
    public bool LogEnable = false;
    public string PoolName = string.Empty;
    /// <summary>
    /// Keyed by prefab name, so registering two different prefabs that share a name makes
    /// Dictionary.Add throw.
    /// </summary>
    public Dictionary<string, Transform> Prefabs = new Dictionary<string, Transform>();
    private List<PrefabPool> _prefabPools = new List<PrefabPool>();
    private List<Transform> _spawned = new List<Transform>();
    #region property
    public List<Transform> SpawnedList
    {
        get { return _spawned; }
    }
    /// <summary>
    /// Builds a new dictionary on every read, keyed by prefab GameObject name, so a later pool with
    /// the same name replaces an earlier one, and edits to the result never reach _prefabPools.
    /// </summary>
    public Dictionary<string, PrefabPool> PrefabPools
    {
        get
        {
            Dictionary<string, PrefabPool> dicts = new Dictionary<string, PrefabPool>();
            for (int i = 0; i < _prefabPools.Count; i++)
            {
                dicts[_prefabPools[i].PrefabGameObject.name] = _prefabPools[i];
            }
            return dicts;
        }
    }
    #endregion
    void Awake()
    {
        // Example: an object named "EffectPool(Clone)" becomes "Effect(Clone)" after the first
        // Replace and "Effect" after the second.
        if (this.PoolName == string.Empty)
        {
            PoolName = gameObject.name.Replace("Pool", string.Empty);
            PoolName = PoolName.Replace("(Clone)", string.Empty);
        }
        if (LogEnable)
            Debug.Log(PoolName + " - SpawnPool Initializing....");
        ObjectPool.Pools.Add(this);
    }
    void OnDestroy()
    {
        if (LogEnable)
            Debug.Log(string.Format("SpawnPool {0}: Destroying...", PoolName));
        // Unregisters first so ObjectPool no longer lists this pool, stops coroutines, then
        // forgets spawned instances and tears down each PrefabPool.
        ObjectPool.Pools.Remove(this);
        this.StopAllCoroutines();
        this.clearSpawnedInst();
        foreach (PrefabPool prefabPool in _prefabPools)
            prefabPool.Destroy();
        this._prefabPools.Clear();
        this.Prefabs.Clear();
    }
    /// <summary>
    /// If a pool for the same prefab already exists, the passed object is not stored, but it still
    /// gets SpawnPool set and is preloaded.
    /// </summary>
    public void CreatePrefabPool(PrefabPool prefabPool)
    {
        PrefabPool existingPool = GetPrefabPool(prefabPool.Prefab);
        bool found = (existingPool == null) ? false : true;
        prefabPool.SpawnPool = this;
        if (!found)
        {
            _prefabPools.Add(prefabPool);
            Prefabs.Add(prefabPool.Prefab.name, prefabPool.Prefab);
        }
        prefabPreLoad(prefabPool);
    }
    /// <summary>
    /// A preloadCount of zero or less leaves PreLoad and PreLoadAmount as they were, so an existing
    /// pool that already had PreLoad set is preloaded again.
    /// </summary>
    public void CreatePrefabPool(string resID, Transform prefab, int preloadCount)
    {
        PrefabPool prefabPool = GetPrefabPool(prefab);
        if (prefabPool == null)
        {
            prefabPool = new PrefabPool(resID,prefab);
            _prefabPools.Add(prefabPool);
            Prefabs.Add(prefabPool.Prefab.name, prefabPool.Prefab);
        }
        prefabPool.SpawnPool = this;
        if (preloadCount > 0)
        {
            prefabPool.PreLoad = true;
            prefabPool.PreLoadAmount = preloadCount;
        }
        prefabPreLoad(prefabPool);
    }
    private void prefabPreLoad(PrefabPool prefabPool)
    {
        if (prefabPool.PreLoad)
        {
            if (LogEnable)
                Debug.Log(string.Format("SpawnPool {0}: Preloading {1} {2} {3}", PoolName, prefabPool.PreLoadAmount, prefabPool.Prefab.name, prefabPool.SpawnPool));
            prefabPool.PreloadInstances();
        }
    }
    /// <summary>
    /// Matches by GameObject reference, not by name; a pool with a null PrefabGameObject is only
    /// logged, and the search goes on.
    /// </summary>
    public PrefabPool GetPrefabPool(Transform prefab)
    {
        for (int i = 0; i < _prefabPools.Count; i++)
        {
            if (_prefabPools[i].PrefabGameObject == null)
                Debug.Log(string.Format("SpawnPool {0}: PrefabPool.prefabGO is null", PoolName));
            if (_prefabPools[i].PrefabGameObject == prefab.gameObject)
                return _prefabPools[i];
        }
        return null;
    }
    /// <summary>
    /// The first matching pool wins; if its SpawnInstance returns null, nothing is recorded. A null
    /// parent puts the instance under this pool's transform.
    /// </summary>
    public Transform Spawn(string resID,Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
    {
        PrefabPool prefabPool;
        for (int i = 0; i < _prefabPools.Count; i++)
        {
            if (_prefabPools[i].PrefabGameObject == prefab.gameObject)
            {
                if (LogEnable)
                    Debug.Log("SpawnInstance - " + prefab.gameObject.name);
                Transform trans = _prefabPools[i].SpawnInstance(pos, rot);
                if (trans == null)
                    return null;
                if (parent != null)
                    trans.parent = parent;
                else
                    trans.parent = this.transform;
                this.recordSpawnedInst(trans);
                return trans;
            }
        }
        // No pool matched, so CreatePrefabPool registers a new one and preloads it when PreLoad is
        // set, before the first instance is taken.
        prefabPool = new PrefabPool(resID,prefab);
        this.CreatePrefabPool(prefabPool);
        Transform instance = prefabPool.SpawnInstance(pos, rot);
        if (parent != null)
            instance.parent = parent;
        else
            instance.parent = this.transform;
            
        this.recordSpawnedInst(instance);
        return instance;
    }
    public Transform Spawn(string resID,Transform prefab)
    {
        return Spawn(resID, prefab, Vector3.zero, Quaternion.identity, this.transform);
    }
    public Transform Spawn(string resID,Transform prefab, Transform parent)
    {

        return Spawn(resID,prefab, Vector3.zero, Quaternion.identity ,parent);
    }
    /// <summary>
    /// Only the first pool whose Spawned list holds the instance is used; the instance is
    /// reparented before DespawnInstance runs, and an unknown instance leaves _spawned unchanged.
    /// </summary>
    public void DeSpawn(Transform instance)
    {
        bool found = false;
        for (int i = 0; i < _prefabPools.Count; i++)
        {
            if (_prefabPools[i].Spawned.Contains(instance))
            {
                instance.parent = this.transform;
                found = _prefabPools[i].DespawnInstance(instance);
                break;
            }
        }
        if (!found)
        {
            return;
        }
        this.removeSpawnedInst(instance);
    }
    public void DespawnAll()
    {
        // Works on a copy because DeSpawn removes entries from _spawned during the loop; the final
        // clear also drops null entries and any instance that no pool claimed.
        List<Transform> list = new List<Transform>(this._spawned);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
                continue;
            this.DeSpawn(list[i]);
        }
        clearSpawnedInst();
    }
    /// <summary>
    /// Counts only instances spawned through this SpawnPool and not yet despawned.
    /// </summary>
    public bool IsSpawned(Transform instance)
    {
        return _spawned.Contains(instance);
    }
    private void clearSpawnedInst()
    {
        _spawned.Clear();
    }
    private void recordSpawnedInst(Transform instance)
    {
        _spawned.Add(instance);
    }
    private void removeSpawnedInst(Transform instance)
    {
        _spawned.Remove(instance);
    }
    /// <summary>
    /// Writes to the Unity console through MonoBehaviour.print: the spawned instances, then spawned
    /// and despawned counts for each prefab pool.
    /// </summary>
    public void Log()
    {
        print("**************************************************");
        print("Spawned List : " + _spawned.Count);
        if (_spawned != null)
        {
            for (int i = 0; i < _spawned.Count; i++)
            {
                print(_spawned[i]);
            }
        }
        print("_prefabPools.Count = " + _prefabPools.Count);
        for (int i = 0; i < _prefabPools.Count; i++)
        {
            print("--------------------------------------------------");
            print("Name = " + _prefabPools[i].Prefab.name);
            print("Spawned.Count = " + _prefabPools[i].Spawned.Count);
            print("Despawned.Count = " + _prefabPools[i].Despawned.Count);
            print("--------------------------------------------------");
        }
        print("**************************************************");
    }
}
