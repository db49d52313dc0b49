/*
 * Wraps one FB pool: C takes a WB, C(WB) clears ScreenArea before giving it back, and ctu calls
 * the pool's ctl.
 */
using UnityEngine;

namespace A
{
	public sealed class LC
	{
    private readonly FB pool;

    public LC(DC world, int capacity)
    {
      pool = new FB(world, capacity);
    }

    public WB C()
    {
      return pool.F();
    }

    public void C(WB item)
    {
      item.ScreenArea = null;
      pool.G(item);
    }

    public void ctu()
    {
      pool.ctl();
    }
  }
}
