/*
 * Keeps every BC warrior of a battle in three linked lists (all of them, one per side and one per
 * EWarrior kind), storing each item's nodes on item.Settings so Unregister removes it without a
 * search. ctx instantiates the kind's prefab, sets up the warrior and registers it; E clears its
 * soul, unregisters it and drops its GameObject reference. Register also adds warriors not on the
 * shared state's side to the world's warrior list and tells the tracker. Unregister undoes both
 * and releases any targeting, and the other methods search the side or kind lists.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


namespace A
{
  public sealed class NC
  {
    /// <summary>
    /// Three list nodes, named like the item.Settings fields: C in all, D in bySide, E in byKind.
    /// </summary>
    public sealed class MC
    {
      public LinkedListNode<BC> C;

      public LinkedListNode<BC> D;

      public LinkedListNode<BC> E;
    }
    protected DC world;
    protected Battle battle;
    protected XI god;
    private LinkedList<BC> all = new LinkedList<BC>();

    protected Dictionary<ESide, LinkedList<BC>> bySide = new Dictionary<ESide, LinkedList<BC>>();

    protected Dictionary<EWarrior, LinkedList<BC>> byKind = new Dictionary<EWarrior, LinkedList<BC>>();

    protected OK<BC> tracker;

    public NC(Battle battle)
    {
      world = battle.Game.World;
      this.battle = battle;
      god = battle.God;
      tracker = new OK<BC>(XP.D(VQ.C(3688)), XP.D(VQ.C(3692)), XP.D(VQ.C(3696)), XP.D(VQ.C(3700)), XP.D(VQ.cte(3704)));
      foreach (ESide side in Enum.GetValues(typeof(ESide)))
      {
        bySide[side] = new LinkedList<BC>();
      }
      foreach (EWarrior warrior in Enum.GetValues(typeof(EWarrior)))
      {
        byKind[warrior] = new LinkedList<BC>();
      }
    }

    public LinkedList<BC> get_C()
    {
      return all;
    }

    public LinkedList<BC> C(ESide side)
    {
      return bySide[side];
    }

    public LinkedList<BC> C(EWarrior warrior)
    {
      return byKind[warrior];
    }

    public OK<BC> get_Tracker()
    {
      return tracker;
    }

    /// <summary>
    /// ChiefPaladin reuses the Paladin prefab and SuperMutant the Mutant prefab; any other kind
    /// gives null, which ctx passes to Instantiate, where Unity throws for a null original.
    /// </summary>
    protected GameObject GetPrefab(EWarrior warrior)
    {
      switch (warrior)
      {
        case EWarrior.Mercenary:
          return battle.m_prfbMercenary;
        case EWarrior.Knight:
          return battle.m_prfbKnight;
        case EWarrior.Paladin:
          return battle.m_prfbPaladin;
        case EWarrior.ChiefPaladin:
          return battle.m_prfbPaladin;
        case EWarrior.Goblin:
          return battle.m_prfbGoblin;
        case EWarrior.Orc:
          return battle.m_prfbOrc;
        case EWarrior.Mutant:
          return battle.m_prfbMutant;
        case EWarrior.SuperMutant:
          return battle.m_prfbMutant;
        default:
          return null;
      }
    }

    /// <summary>
    /// Calls tracker.C once per registered warrior, in registration order.
    /// </summary>
    public void C()
    {
      foreach (BC item in all)
      {
        tracker.C(item);
      }
    }

    protected void Register(BC item)
    {
      item.Settings.C = all.AddLast(item);
      item.Settings.D = bySide[((W)item).get_L()].AddLast(item);
      item.Settings.E = byKind[item.WarriorType].AddLast(item);
      // Only warriors not on the shared state's side get a Node in world.Warriors, so Unregister
      // checks Node for null.
      if (((W)item).get_L() != battle.Game.SharedState.Side)
      {
        ((W)item).Node = world.Warriors.AddLast(item);
      }
      tracker.D(item);
    }

    protected void Unregister(BC item)
    {
      all.Remove(item.Settings.C);
      item.Settings.C = null;
      bySide[((W)item).get_L()].Remove(item.Settings.D);
      item.Settings.D = null;
      byKind[item.WarriorType].Remove(item.Settings.E);
      item.Settings.E = null;
      if (((W)item).Node != null)
      {
        world.Warriors.Remove(((W)item).Node);
        ((W)item).Node = (LinkedListNode<W>)null;
      }
      // A warrior with Copy set is released through both TargetingManager.C overloads before the
      // tracker hears of the removal.
      if (((W)item).Copy != null)
      {
        battle.TargetingManager.C(item, VQ.C(3632) != 0);
        battle.TargetingManager.C(item, ((W)item).get_L(), VQ.C(3636) != 0);
      }
      tracker.E(item);
    }

    /// <summary>
    /// The side comes from FJ.cxf for the kind and is set before Register reads it to choose the
    /// bySide list.
    /// </summary>
    public BC ctx(EWarrior warrior)
    {
      BC bC = new BC();
      ((J)bC).set_L(world);
      GameObject original = GetPrefab(warrior);
      bC.K = (GameObject)UnityEngine.Object.Instantiate(original);
      bC.set_L(warrior);
      ((W)bC).set_L(FJ.cxf(warrior));
      bC.set_L(new SphereMapBounds(bC));
      bC.G = FJ.M(warrior);
      ((W)bC).set_L(Color.white);
      bC.set_L(new LL(battle.Game, battle, bC, god));
      ((W)bC).InPool = VQ.C(3640) != 0;
      ((W)bC).Batch = VQ.C(3644);
      Register(bC);
      return bC;
    }

    /// <summary>
    /// Must run once per registered warrior: Unregister nulls the nodes, so a second call passes
    /// null to LinkedList.Remove and throws.
    /// </summary>
    public void E(BC item)
    {
      item.set_L((LL)null);
      Unregister(item);
      item.K = null;
    }

    public BC C(ZP target, ESide side)
    {
      return world.FindNearest<BC>(target, C(side));
    }

    public BC C(ZP target, EWarrior warrior)
    {
      return world.FindNearest<BC>(target, C(warrior));
    }

    /// <summary>
    /// Only warriors that pass the health test, have InPool set and whose distance value to target
    /// is within radius times radius count. Each counted warrior replaces the pick when a NetRandom
    /// roll over a range ending at the running count comes up 0, so one pass chooses without
    /// building a list; null if none count.
    /// </summary>
    public BC C(ZP target, XP radius, ESide side)
    {
      XP rangeSquared = XP.C(radius, radius);
      BC picked = null;
      int candidates = VQ.C(3648);
      foreach (BC item in C(side))
      {
        XP health = ((W)item).Health;
        if (XP.H(health, XP.D(VQ.cte(3652))) && item.InPool)
        {
          XP distanceSquared = ZP.K(ZP.D(((L)item).Position), target).H();
          if (!XP.IsLessOrEqual(distanceSquared, rangeSquared))
          {
            continue;
          }
          candidates += VQ.C(3656);
          int roll = Global.NetRandom.Range(VQ.C(3660), candidates, UQ.C(7404));
          if (roll == 0)
          {
            picked = item;
          }
        }
      }
      return picked;
    }

    /// <summary>
    /// Gives the first constant at the first warrior of the side that passes the health test, has
    /// InPool set and whose position's cmu is past the side's bound; otherwise the second.
    /// </summary>
    public bool ctv(ESide side)
    {
      foreach (BC item in C(side))
      {
        if (XP.H(((W)item).Health, XP.D(VQ.cte(3664))) && item.InPool)
        {
          bool crossed;
          // The Chaos side is tested against one bound and every other side against another,
          // because the two sides move in opposite directions along the same axis.
          if (side == ESide.Chaos)
          {
            AQ position = ((L)item).Position;
            crossed = XP.H(position.cmu, XP.D(VQ.cte(3672)));
          }
          else
          {
            crossed = XP.G(((L)item).Position.cmu, XP.D(VQ.cte(3676)));
          }
          if (crossed)
          {
            return VQ.C(3680) != 0;
          }
        }
      }
      return VQ.C(3684) != 0;
    }
  }
}
