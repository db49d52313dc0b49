/*
 * Keeps every level object of a battle in three linked lists at once (all of them, one per side
 * and one per kind), plus the world's warrior list and a tracker, and stores each item's list
 * nodes on the item so removal needs no search. C(GameObject) builds an item from a prefab and
 * Prepare hands it to Register; F undoes that through Unregister. The other methods read these
 * lists. Rank and C() also rewrite each ranked item's Weight from distances, which D(ELevelObj,
 * ESide) later uses to draw a weighted item.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

namespace A
{
  public sealed class JC
  {
    /// <summary>
    /// Three list nodes, named like the item.Data fields that Register and Unregister set: C for
    /// all, D for bySide, E for byKind.
    /// </summary>
    public sealed class GC
    {
      public LinkedListNode<V> C;
      public LinkedListNode<V> D;
      public LinkedListNode<V> E;
    }
    /// <summary>
    /// Per-item distance values for Rank: ToAnchor, ToGroup summed over the group and ToOthers
    /// summed over the other list. Rank also uses two instances as the running lower and upper
    /// bounds over the whole group.
    /// </summary>
    protected sealed class Spread
    {
      public XP ToGroup = XP.D(VQ.cte(3580));

      public XP ToOthers = XP.D(VQ.cte(3584));

      public XP ToAnchor = XP.D(VQ.cte(3588));

      public Spread()
      {
      }

      /// <summary>
      /// All three fields end up equal to value.
      /// </summary>
      public Spread(XP value)
      {
        ToGroup = XP.D(VQ.cte(3592));
        ToOthers = XP.D(VQ.cte(3596));
        ToAnchor = XP.D(VQ.cte(3600));
        ToGroup = value;
        ToOthers = value;
        ToAnchor = value;
      }
    }
    protected sealed class Rating
    {
      public V Target;

      public XP BaseScore;

      public XP Normalized;

      public float Score;

      public bool Boosted;

      public Rating()
      {
      }

      /// <summary>
      /// Stores in Normalized its CQ.J mapping between lower and upper and combines it with
      /// BaseScore into Score. Score is then scaled for a confused or boosted target and divided by
      /// a constant raised to the target's health, so each point of health changes the score by the
      /// same factor.
      /// </summary>
      public float Evaluate(XP lower, XP upper)
      {
        Normalized = CQ.J(lower, upper, Normalized);
        Score = XP.F(XP.F(XP.D(VQ.cte(3604)), XP.C(BaseScore, XP.D(VQ.cte(3608)))), XP.C(Normalized, XP.D(VQ.cte(3612)))).dfh();
        // A confused target takes the item manager's Slow/Fear factor and never the Boosted
        // factor, since the branches exclude each other.
        if (Target.Soul.get_E() == ESoulEstate.Confused)
        {
          Score *= Target.Soul.Game.SharedState.ItemManager.C(EEnchantment.Slow, Global.Consts.Battle.Enchantments.Effect.Fear).dfh();
        }
        else if (Boosted)
        {
          Score *= VQ.cte(3624);
        }
        Score /= Mathf.Pow(VQ.cte(3628), (float)((W)Target).Health);
        return Score;
      }
    }
    protected DC world;
    protected Battle battle;

    /// <summary>
    /// all holds every registered item; bySide and byKind split the same items, so each registered
    /// item sits once in each of the three.
    /// </summary>
    protected LinkedList<V> all = new LinkedList<V>();

    protected Dictionary<ESide, LinkedList<V>> bySide = new Dictionary<ESide, LinkedList<V>>();

    protected Dictionary<ELevelObj, LinkedList<V>> byKind = new Dictionary<ELevelObj, LinkedList<V>>();

    /// <summary>
    /// Told of each item when it is registered (D) and unregistered (E).
    /// </summary>
    protected OK<V> tracker;

    public JC(Battle battle)
    {
      world = battle.Game.World;
      this.battle = battle;
      tracker = new OK<V>(XP.D(VQ.C(3560)), XP.D(VQ.C(3564)), XP.D(VQ.C(3568)), XP.D(VQ.C(3572)), XP.D(VQ.C(3576)));
      // One empty list per defined ESide and ELevelObj value, so C(side) and C(kind) find a key
      // for any defined value; a cast value outside the enum throws KeyNotFoundException.
      foreach (ESide side in Enum.GetValues(typeof(ESide)))
      {
        bySide[side] = new LinkedList<V>();
      }
      var values = Enum.GetValues(typeof(ELevelObj));
      foreach (ELevelObj levelObj in values)
      {
        byKind[levelObj] = new LinkedList<V>();
      }
    }

    public LinkedList<V> get_C()
    {
      return all;
    }

    public LinkedList<V> C(ESide side)
    {
      return bySide[side];
    }

    public LinkedList<V> C(ELevelObj kind)
    {
      return byKind[kind];
    }

    public OK<V> get_Tracker()
    {
      return tracker;
    }

    /// <summary>
    /// Kind, side, radius and destructable come from the prefab's LevelObjData, not the instance's,
    /// so the prefab must carry that component or the first read throws NullReferenceException.
    /// </summary>
    public V C(GameObject prefab)
    {
      V obj = new V();
      obj.K = (GameObject)UnityEngine.Object.Instantiate(prefab);
      obj.K.transform.localScale = prefab.transform.localScale;
      LevelObjData component = prefab.GetComponent<LevelObjData>();
      obj.set_L(component.m_levelObj);
      ((W)obj).set_L(component.m_side);
      ((W)obj).set_L(XP.D(component.m_radius));
      obj.set_L(component.m_destructable);
      obj.Height = battle.ItemManager.K(obj.LevelObj);
      // Kind 0 gets circle bounds and every other kind gets sphere bounds.
      if (obj.LevelObj == 0)
      {
        obj.set_L(new CircleMapBounds(obj));
      }
      else
      {
        obj.set_L(new SphereMapBounds(obj));
      }
      ((W)obj).InPool = VQ.C(3336) != 0;
      LevelObjData component2 = obj.K.GetComponent<LevelObjData>();
      LevelObjData.C(component, component2);
      obj.Soul = new IL(battle.Game, battle, obj, battle.God);
      // The soul exists before Prepare, so the item already has one when Register adds it to the
      // lists and the tracker.
      Prepare(obj);
      return obj;
    }

    /// <summary>
    /// Appends at the end of each list and keeps the returned nodes. Side and kind are read here
    /// and again in Unregister, so they must not change while the item is registered; otherwise
    /// Unregister hands a node to a list it does not belong to, and LinkedList.Remove throws
    /// InvalidOperationException.
    /// </summary>
    protected void Register(V item)
    {
      item.Data.C = all.AddLast(item);
      item.Data.D = bySide[((W)item).get_L()].AddLast(item);
      item.Data.E = byKind[item.LevelObj].AddLast(item);
      item.Node = world.Warriors.AddLast(item);
      tracker.D(item);
    }

    /// <summary>
    /// Each node is nulled after removal, so a second call for the same item passes null to
    /// all.Remove, which throws ArgumentNullException; F must run once per registered item.
    /// </summary>
    protected void Unregister(V item)
    {
      all.Remove(item.Data.C);
      item.Data.C = null;
      bySide[((W)item).get_L()].Remove(item.Data.D);
      item.Data.D = null;
      byKind[item.LevelObj].Remove(item.Data.E);
      item.Data.E = null;
      if (((W)item).Node != null)
      {
        world.Warriors.Remove(((W)item).Node);
        item.Node = (LinkedListNode<W>)null;
      }
      tracker.E(item);
    }

    protected void Prepare(V item)
    {
      item.K.SetActiveRecursively(VQ.C(3340) != 0);
      item.G = XP.D(VQ.cte(3344));
      ((W)item).set_L(Color.white);
      ((W)item).Batch = VQ.C(3348);
      Register(item);
    }

    /// <summary>
    /// Soul is cleared before Unregister, so the removal and the tracker's E call see an item
    /// without a soul.
    /// </summary>
    public void F(V item)
    {
      item.Soul = null;
      item.K.SetActiveRecursively(VQ.C(3352) != 0);
      Unregister(item);
    }

    public V ctt(ELevelObj kind)
    {
      // Null unless the kind's list is longer than a constant; otherwise the oldest registered
      // item of that kind, since Register appends at the end.
      V result = ((C(kind).Count <= VQ.C(3356)) ? null : C(kind).First.Value);
      return result;
    }

    /// <summary>
    /// Draws a position with NetRandom over a range ending at the list's count, then walks the
    /// list, lowering the counter per item, until it drops below a constant. Cost grows with the
    /// drawn position, and if the walk ends without breaking, the last item is returned.
    /// </summary>
    public V D(ELevelObj kind)
    {
      V result = null;
      int count = C(kind).Count;
      if (count > VQ.C(3360))
      {
        int remaining = Global.NetRandom.Range(VQ.C(3364), count, UQ.C(6992));
        foreach (V item in C(kind))
        {
          result = item;
          if ((remaining -= VQ.C(3368)) < VQ.C(3372))
          {
            break;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Only kinds 0 and Nest are capped by the global LevelCap; other kinds use the battle's cap
    /// for the side. Candidates must pass the XP.H health test, belong to the side and have a soul
    /// level below the cap. One is picked by a NetRandom index over them, or null comes back if
    /// none qualify.
    /// </summary>
    public V C(ELevelObj kind, ESide side)
    {
      int levelCap = ((kind == 0 || kind == ELevelObj.Nest) ? Global.Consts.Battle.LevelObjs.LevelUp.LevelCap : battle.ded(side));
      List<V> list = new List<V>();
      foreach (V item in C(kind))
      {
        // Reads item.Soul, so every item of the kind must have a soul when this runs.
        if (XP.H(((W)item).Health, XP.D(VQ.cte(3384))) && ((W)item).get_L() == side && item.Soul.Level < levelCap)
        {
          list.Add(item);
        }
      }
      if (list.Count > VQ.C(3388))
      {
        V result = list[Global.NetRandom.Range(VQ.C(3392), list.Count, UQ.C(7085))];
        return result;
      }
      return null;
    }

    /// <summary>
    /// Gives each group item a Weight from three distances: to the anchor, summed to every group
    /// member and summed to every item of others, costing group count × (group count + others
    /// count) distance computations. Three passes are needed because a component can be mapped
    /// through CQ.J only once its bounds over the whole group are known. The final rescale likewise
    /// needs the lowest and highest weight.
    /// </summary>
    protected void Rank(V anchor, LinkedList<V> group, LinkedList<V> others)
    {
      Dictionary<V, Spread> spreads = new Dictionary<V, Spread>(group.Count);
      // lower starts at XP.cmm and upper at a constant; the first pass folds each item's values
      // into them with CQ.D and CQ.C.
      Spread lower = new Spread(XP.cmm);
      Spread upper = new Spread(XP.D(VQ.cte(3396)));
      foreach (V item in group)
      {
        Spread spread = new Spread();
        spreads.Add(item, spread);
        spread.ToAnchor = AQ.T(((L)anchor).Position, ((L)item).Position).H();
        lower.ToAnchor = CQ.D(spread.ToAnchor, lower.ToAnchor);
        upper.ToAnchor = CQ.C(spread.ToAnchor, upper.ToAnchor);
        // The inner loop also visits item itself.
        foreach (V mate in group)
        {
          AQ offset = AQ.T(((L)item).Position, ((L)mate).Position);
          XP distance = offset.H();
          spread.ToGroup = XP.E(spread.ToGroup, distance);
        }
        lower.ToGroup = CQ.D(spread.ToGroup, lower.ToGroup);
        upper.ToGroup = CQ.C(spread.ToGroup, upper.ToGroup);
        foreach (V other in others)
        {
          XP distance = AQ.T(((L)item).Position, ((L)other).Position).H();
          spread.ToOthers = XP.E(spread.ToOthers, distance);
        }
        lower.ToOthers = CQ.D(spread.ToOthers, lower.ToOthers);
        upper.ToOthers = CQ.C(spread.ToOthers, upper.ToOthers);
      }
      XP lowest = XP.cmm;
      XP highest = XP.D(VQ.cte(3400));
      foreach (V item in group)
      {
        Spread spread = spreads[item];
        XP anchorScore = CQ.J(lower.ToAnchor, upper.ToAnchor, spread.ToAnchor);
        XP groupScore = CQ.J(lower.ToGroup, upper.ToGroup, spread.ToGroup);
        XP othersScore = CQ.J(lower.ToOthers, upper.ToOthers, spread.ToOthers);
        // Each mapped component enters through its own pair of constants, and the sum goes through
        // CQ.dft.
        item.set_L(CQ.dft(XP.E(XP.E(XP.C(XP.D(VQ.cte(3404)), XP.F(XP.D(VQ.cte(3408)), anchorScore)), XP.C(XP.D(VQ.cte(3412)), XP.F(XP.D(VQ.cte(3416)), groupScore))), XP.C(XP.D(VQ.cte(3420)), XP.F(XP.D(VQ.cte(3424)), othersScore)))));
        item.set_L(CQ.E(item.Weight, XP.D(VQ.C(3428))));
        lowest = CQ.D(item.Weight, lowest);
        highest = CQ.C(item.Weight, highest);
      }
      // Rescales every weight by this group's lowest and highest, so weights compare only within
      // the group.
      foreach (V item in group)
      {
        item.set_L(CQ.J(lowest, highest, item.Weight));
      }
    }

    /// <summary>
    /// Ranks only when both a Nest and a Mound exist; otherwise every Weight keeps its previous
    /// value. Order is ranked around the nest against Neutral, then Neutral around the mound
    /// against Chaos.
    /// </summary>
    public void C()
    {
      V nest = ctt(ELevelObj.Nest);
      V mound = ctt(ELevelObj.Mound);
      if (nest != null && mound != null)
      {
        Rank(nest, C(ESide.Order), C(ESide.Neutral));
        Rank(mound, C(ESide.Neutral), C(ESide.Chaos));
      }
    }

    /// <summary>
    /// Generated kinds give null. Only Warrior-kind items of the side take part: a Nest-type kind
    /// uses each Weight as is, while other kinds combine a constant with the Weight through XP.F.
    /// The total of these terms is combined with one NetRandom value. The second loop applies the
    /// same term per item in the same order and returns the first item at which the running value
    /// is at or below a constant, or null if none is.
    /// </summary>
    public V D(ELevelObj kind, ESide side)
    {
      ELevelObjType type = FJ.cxd(kind);
      if (ELevelObjType.Generated == type)
      {
        return null;
      }
      bool isNest = ELevelObjType.Nest == type;
      XP total = XP.D(VQ.cte(3460));
      List<V> list = new List<V>();
      foreach (V item in C(ELevelObj.Warrior))
      {
        if (((W)item).get_L() == side)
        {
          list.Add(item);
          total = XP.E(total, (isNest ? item.Weight : XP.F(XP.D(VQ.cte(3468)), item.Weight)));
        }
      }
      total = XP.C(total, Global.NetRandom.GetValue(UQ.C(7202)));
      foreach (V item in list)
      {
        total = XP.F(total, (isNest ? item.Weight : XP.F(XP.D(VQ.cte(3472)), item.Weight)));
        if (XP.IsLessOrEqual(total, XP.D(VQ.cte(3476))))
        {
          return item;
        }
      }
      return null;
    }

    /// <summary>
    /// The choice is replaced only when IsPos1CloserToTargetPos says the new item is closer; null
    /// comes back if no item of the kind is on the side.
    /// </summary>
    public V C(ZP target, ELevelObj kind, ESide side)
    {
      V nearest = null;
      foreach (V item in C(kind))
      {
        if (((W)item).get_L() == side)
        {
          if (nearest == null)
          {
            nearest = item;
          }
          else if (Global.Math.IsPos1CloserToTargetPos(ZP.D(((L)item).Position), ZP.D(((L)nearest).Position), target))
          {
            nearest = item;
          }
        }
      }
      return nearest;
    }

    public V C(ZP target, ESide side)
    {
      V nearest = null;
      foreach (V item in C(side))
      {
        if (nearest == null)
        {
          nearest = item;
        }
        else if (Global.Math.IsPos1CloserToTargetPos(ZP.D(((L)item).Position), ZP.D(((L)nearest).Position), target))
        {
          nearest = item;
        }
      }
      return nearest;
    }

    /// <summary>
    /// Keeps the two items nearest to position, among those that pass AQ.C with it, nearest first.
    /// If both are found, it returns position, nearest and second summed through AQ.U and scaled by
    /// a constant through AQ.K.
    /// </summary>
    public AQ C(AQ position, ESide side)
    {
      V nearest = null;
      V second = null;
      // A side whose count is not above a constant skips the search, and position comes back
      // unchanged.
      if (C(side).Count > VQ.C(3480))
      {
        foreach (V item in C(side))
        {
          if (!AQ.C(((L)item).Position, position))
          {
            continue;
          }
          if (nearest == null)
          {
            nearest = item;
            continue;
          }
          if (second == null)
          {
            if (Global.Math.IsPos1CloserToTargetPos(((L)nearest).Position, ((L)item).Position, position))
            {
              second = item;
            }
            else
            {
              second = nearest;
              nearest = item;
            }
          }
          else if (Global.Math.IsPos1CloserToTargetPos(((L)item).Position, ((L)nearest).Position, position))
          {
            second = nearest;
            nearest = item;
          }
        }
        if (nearest != null && second != null)
        {
          return AQ.K(AQ.U(AQ.U(position, ((L)nearest).Position), ((L)second).Position), XP.D(VQ.C(3484)));
        }
      }
      // Reached with at most one item found: with one, position and that item are summed and
      // scaled by divisor; with none, position returns unchanged.
      if (nearest != null)
      {
        int divisor = VQ.C(3488);
        position = AQ.U(position, ((L)nearest).Position);
        if (second != null)
        {
          divisor = VQ.C(3492);
          position = AQ.U(position, ((L)second).Position);
        }
        position = AQ.K(position, XP.D(divisor));
      }
      return position;
    }

    public V D(ZP target, ESide side)
    {
      return world.FindNearest<V>(target, C(side));
    }

    /// <summary>
    /// Starts from one constant and switches to the other at the first item of the side whose kind
    /// is neither 0 nor Nest; an empty side keeps the first constant.
    /// </summary>
    public bool cts(ESide side)
    {
      bool result = VQ.C(3496) != 0;
      foreach (V item in C(side))
      {
        ELevelObj kind = item.LevelObj;
        if (kind != 0 && kind != ELevelObj.Nest)
        {
          result = VQ.C(3504) != 0;
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Gives the first constant at the first item whose health differs from a constant and whose
    /// soul is not Incomplete, and the second after checking the whole side, including when it is
    /// empty.
    /// </summary>
    public bool D(ESide side)
    {
      LinkedList<V> linkedList = C(side);
      foreach (V item in linkedList)
      {
        if (XP.IsNotEqual(((W)item).Health, XP.D(VQ.C(3536))) && item.Soul.get_E() != ESoulEstate.Incomplete)
        {
          return VQ.C(3544) != 0;
        }
      }
      return VQ.C(3548) != 0;
    }

    /// <summary>
    /// Same pattern: the first item below the global level cap with a nonzero get_L() decides, and
    /// each visited item must have a soul.
    /// </summary>
    public bool E(ESide side)
    {
      LinkedList<V> linkedList = C(side);
      foreach (V item in linkedList)
      {
        if (item.Soul.Level < Global.Consts.Battle.LevelObjs.LevelUp.LevelCap && item.get_L() != 0)
        {
          return VQ.C(3552) != 0;
        }
      }
      return VQ.C(3556) != 0;
    }

    // The fallback search of Battle.G(position, side, excluded,
    // preferTargeted): the nearest living, destructable building of
    // the side to the position, skipping the excluded one (as D(ZP, ESide) and DC.FindNearest
    // measure it). With preferTargeted, a building the player has marked as a target (listed by
    // the targeting manager, Copy set) wins over any unmarked one.
    public V C(AQ position, ESide side, V excluded, bool preferTargeted)
    {
      ZP target = ZP.D(position);
      V nearest = null;
      XP nearestDistance = XP.cmm;
      bool nearestMarked = false;
      foreach (V item in C(side))
      {
        // The excluded item, indestructible items and items with health at or below zero are
        // skipped before any distance is computed.
        if (item == excluded || !item.Destructable || XP.IsLessOrEqual(((W)item).Health, XP.D(0.0f)))
        {
          continue;
        }
        bool marked = preferTargeted && item.Copy != null;
        XP distance = ZP.K(ZP.D(((L)item).Position), target).H();
        // A marked item replaces an unmarked choice whatever the distances: with preferTargeted, a
        // marked item at 10 beats an unmarked one at 2. Between items of the same marking, XP.G on
        // the distances decides.
        if (nearest == null || (marked && !nearestMarked) || (marked == nearestMarked && XP.G(distance, nearestDistance)))
        {
          nearest = item;
          nearestDistance = distance;
          nearestMarked = marked;
        }
      }
      return nearest;
    }
  }
}
