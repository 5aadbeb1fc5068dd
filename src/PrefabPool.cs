/*
 * Pools instances of one prefab. SpawnInstance reuses the first entry of Despawned or instantiates
 * a new copy, and DespawnInstance moves an instance back to Despawned and hides it, so the two
 * lists together track what the pool made. PreloadInstances tops the pool up with inactive copies
 * to PreLoadAmount, and Destroy destroys every tracked instance and empties both lists.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一个prefab的实例池: 取出的实例在Spawned中, 回收的实例(隐藏)在Despawned中
/// </summary>
public class PrefabPool
{
    public Transform Prefab;
    public GameObject PrefabGameObject;
    public SpawnPool SpawnPool;
    public bool PreLoad = false;
    public int PreLoadAmount = 1;

    public List<Transform> Spawned = new List<Transform>();
    public List<Transform> Despawned = new List<Transform>();

    /// <summary>
    /// prefab must not be null, since its gameObject is read here.
    /// </summary>
    public PrefabPool(string resID, Transform prefab)
    {
        Prefab = prefab;
        PrefabGameObject = prefab.gameObject;
    }

    public int TotalCount
    {
        get { return Spawned.Count + Despawned.Count; }
    }

    public void PreloadInstances()
    {
        // Spawned instances count too: with 2 spawned and PreLoadAmount 3, only one inactive copy
        // is added.
        while (TotalCount < PreLoadAmount)
        {
            Transform inst = createInstance(Vector3.zero, Quaternion.identity);
            inst.gameObject.SetActive(false);
            Despawned.Add(inst);
        }
    }

    public Transform SpawnInstance(Vector3 pos, Quaternion rot)
    {
        Transform inst;
        if (Despawned.Count > 0)
        {
            inst = Despawned[0];
            Despawned.RemoveAt(0);
            // A pooled instance destroyed elsewhere compares equal to null in Unity; it is dropped
            // and the next entry is tried.
            if (inst == null)
            {
                return SpawnInstance(pos, rot);
            }
            inst.position = pos;
            inst.rotation = rot;
        }
        else
        {
            inst = createInstance(pos, rot);
            if (inst == null)
            {
                return null;
            }
        }
        Spawned.Add(inst);
        inst.gameObject.SetActive(true);
        return inst;
    }

    public bool DespawnInstance(Transform inst)
    {
        // Instances not currently in Spawned are rejected, so despawning the same one twice
        // returns false the second time.
        if (!Spawned.Remove(inst))
        {
            return false;
        }
        Despawned.Add(inst);
        inst.gameObject.SetActive(false);
        return true;
    }

    Transform createInstance(Vector3 pos, Quaternion rot)
    {
        if (Prefab == null)
        {
            return null;
        }
        Transform inst = Object.Instantiate(Prefab, pos, rot) as Transform;
        // The suffix is the new total, padded to three digits: with 4 existing instances, a prefab
        // named Coin gives Coin005.
        inst.name = Prefab.name + (TotalCount + 1).ToString("000");
        if (SpawnPool != null)
        {
            inst.parent = SpawnPool.transform;
        }
        return inst;
    }

    public void Destroy()
    {
        for (int i = 0; i < Spawned.Count; i++)
        {
            if (Spawned[i] != null) Object.Destroy(Spawned[i].gameObject);
        }
        for (int i = 0; i < Despawned.Count; i++)
        {
            if (Despawned[i] != null) Object.Destroy(Despawned[i].gameObject);
        }
        Spawned.Clear();
        Despawned.Clear();
    }
}
