/*
 * Keeps one DB pool per prefab, keyed by its name's hash: C(prefab, capacity) creates it,
 * C(prefab) and C(W) take and give back through F and G, and C() calls ctl on each.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
  public sealed class KC
  {
    protected DC world;

    protected Dictionary<int, DB> pools = new Dictionary<int, DB>();

    public KC(DC world)
    {
      this.world = world;
    }

    /// <summary>
    /// Dictionary.Add throws if a pool for the same name hash exists.
    /// </summary>
    public void C(GameObject prefab, int capacity)
    {
      DB value = new DB(world, prefab, capacity);
      int hashCode = prefab.name.GetHashCode();
      pools.Add(hashCode, value);
    }

    public W C(GameObject prefab)
    {
      int hashCode = prefab.name.GetHashCode();
      return pools[hashCode].F();
    }

    public void C(W item)
    {
      int hashCode = item.K.name.GetHashCode();
      pools[hashCode].G(item);
    }

    public void C()
    {
      foreach (var value in pools.Values)
      {
        value.ctl();
      }
    }
  }
}
