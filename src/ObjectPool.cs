/*
 * Holds one static, shared list of SpawnPool instances.
 */
using System.Collections.Generic;

/// <summary>
/// 所有SpawnPool的登记表
/// </summary>
public static class ObjectPool
{
    public static List<SpawnPool> Pools = new List<SpawnPool>();
}
