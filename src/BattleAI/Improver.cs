/*
 * Drives a battle AI through timed purchase decisions. Improver is a cooldown-gated base class:
 * Update lets the subclass's Act choose an item and target, prices the item and then lets
 * ImproveAct spend resources on a building, warrior or enchantment. StationImprover picks which
 * item to buy by weighted random choice over plan items, where each weight depends on how many of
 * that thing already exist. TacticianFinite is a state machine that switches a side between
 * waiting, attacking and withdrawing, based on day time, army value and home health. All three
 * read counts and units from the shared Battle world.
 */
using System;
using System.Collections.Generic;
using A;

namespace BattleAI
{
  /// <summary>
  /// Subclasses fill m_improve and m_target inside Act; the base class prices, pays for and clears
  /// the choice.
  /// </summary>
  public abstract class Improver
  {
    protected int m_cost;
    protected EBattleResource m_costResource;
    protected Battle m_battle;
    protected V m_target;
    protected XP m_initialDelay;

    /// <summary>
    /// Called from Update only when m_improve matches a looked-up value, and expected to set
    /// m_improve and m_target.
    /// </summary>
    protected abstract void Act();

    protected EMarketplaceItem m_improve = (EMarketplaceItem)VQ.C(6012);
    protected XP m_delay = XP.D(VQ.cte(6016));
    /// <summary>
    /// The cooldown timer that Update advances; its period is m_delay.
    /// </summary>
    protected OM m_actionCooldown = new OM();

    protected Improver()
    {
    }

    /// <summary>
    /// Matching is by reference, so the pending purchase is dropped only for this exact unit
    /// object, which keeps ImproveAct from acting on a dead target.
    /// </summary>
    public void UnitDied(V unit)
    {
      if (ReferenceEquals(m_target, unit))
      {
        m_target = null;
        m_improve = (EMarketplaceItem)VQ.C(5884);
      }
    }

    /// <summary>
    /// Scans angles around the source unit for the point that catches the most units with this
    /// enchantment, then asks the battle to cast there and returns whether it did.
    /// </summary>
    protected bool FindSpotForSpellForTowers(V sourceUnit, EEnchantment enchId)
    {
      // The side to scan comes from the enchantment, so the spell can aim at either side.
      ESide unitSide = FJ.cxi(enchId);
      XP enchRange = m_battle.ItemManager.D(enchId);
      // This value is the radius that ComputeTargetPoints receives as its squared-radius
      // parameter.
      XP enchRangeModified = XP.C(enchRange, enchRange);
      XP reqDist2 = XP.C(XP.D(VQ.C(5888)), enchRangeModified);
      XP minToEffectUnitThatDoesTowerDamage =
        XP.F(enchRange, Global.Consts.Battle.AI.Improver.ReduceEnchantRange);
      // When no probed point beats the starting score, the spell aims at the source unit itself.
      AQ bestPosition = ((L)sourceUnit).Position;
      int maxPointsToHit = VQ.C(5892);
      List<V>
        unitList =
          new List<V>(); // collect units so we don't have to iterate the full list for every angle tested
      foreach (V unit in m_battle.Game.World.Timers.C(unitSide))
      {
        if (unit.Soul.E(enchId))
        {
          if (XP.IsLessOrEqual(AQ.T(((L)sourceUnit).Position, ((L)unit).Position).H(),
            reqDist2)) // only consider units within reqDist2.
          {
            unitList.Add(unit);
          }
        }
      }

      // The first angle is a random fraction of the probing step, so successive calls test
      // different angles.
      XP throwAngle = XP.C(XP.D(UnityEngine.Random.value),
        Global.Consts.Battle.AI.Improver.EnchantProbingAngleStepDeg);
      // The loop ends by comparing the angle with a looked-up bound through XP.G; each step adds
      // another random fraction of the step size.
      while (XP.G(throwAngle, XP.D(VQ.cte(5900))))
      {
        XP rad = XP.C(throwAngle, CQ.cnd);
        // The candidate point lies minToEffectUnitThatDoesTowerDamage away from the source, with
        // its two components taken from CQ.G and CQ.H of the angle in radians.
        AQ target = AQ.U(((L)sourceUnit).Position,
          new AQ(XP.C(CQ.G(rad), minToEffectUnitThatDoesTowerDamage),
            XP.C(CQ.H(rad), minToEffectUnitThatDoesTowerDamage), XP.D(VQ.cte(5896))));
        int pointsToHit = this.ComputeTargetPoints(unitList, enchRangeModified, target, enchId);
        // The comparison is strict, so among tied points the first one found is kept.
        if (pointsToHit > maxPointsToHit)
        {
          maxPointsToHit = pointsToHit;
          bestPosition = target;
        }

        throwAngle = XP.E(throwAngle,
          XP.C(XP.D(UnityEngine.Random.value),
            Global.Consts.Battle.AI.Improver
              .EnchantProbingAngleStepDeg));
      }

      // Success depends on the battle call, not on finding a better point; a failed cast means no
      // cost is paid.
      bool foundGoodTarget = this.m_battle.G(bestPosition, enchId);
      return foundGoodTarget;
    }

    /// <summary>
    /// Starts from a looked-up base and adds a fixed increment for each listed unit whose distance
    /// value to the target passes XP.G against the radius; for example, if two of five units pass,
    /// the result is the base plus two increments.
    /// </summary>
    protected int ComputeTargetPoints(List<V> unitList, XP AreaRangeRadiusSq, AQ target, EEnchantment enchId)
    {
      int points = VQ.C(5904);
      foreach (V enemyUnit in unitList)
      {
        if (XP.G(AQ.T(((L)enemyUnit).Position, target).H(), AreaRangeRadiusSq))
        {
          points += VQ.C(5908);
        }
      }

      return points;
    }


    /// <summary>
    /// Nothing happens until the resource is affordable, so m_improve and m_target stay set and the
    /// purchase is retried on the next cooldown tick.
    /// </summary>
    protected void ImproveAct()
    {
      if (m_battle.GameResourcesCurrent.C(m_costResource) >= m_cost)
      {
        if (m_target != null)
        {
          // actSuccess starts from a lookup and is only overwritten by the branch that matches; an
          // item type or id that no case covers keeps that value.
          bool actSuccess = VQ.C(5912) != 0;
          EMarketplaceItemType holder = Marketplace.cxs(m_improve);
          // The item type picks the branch: building placement, warrior recruitment, or an
          // enchantment cast through FindSpotForSpellForTowers.
          switch ((int)holder - VQ.C(5916))
          {
            case 0:
              ELevelObj buildingId = Marketplace.cxy(m_improve);
              // The inner G turns the building id into whatever the outer G needs in order to
              // place it on the target.
              actSuccess = this.m_battle.G(this.m_battle.G(buildingId), this.m_target);
              break;
            case 2:
              // Warrior items are matched in two ranges of three ids each, counted from two
              // looked-up offsets, and each id maps to its own EWarrior.
              switch ((int)m_improve - VQ.C(5920))
              {
                case 0:
                  actSuccess = this.m_battle.G(m_target, (EWarrior)VQ.C(5928));
                  break;
                case 1:
                  actSuccess = this.m_battle.G(m_target, (EWarrior)VQ.C(5932));
                  break;
                case 2:
                  actSuccess = this.m_battle.G(m_target, (EWarrior)VQ.C(5936));
                  break;
                default:
                  switch ((int)m_improve - VQ.C(5924))
                  {
                    case 0:
                      actSuccess = this.m_battle.G(m_target, (EWarrior)VQ.C(5940));
                      break;
                    case 1:
                      actSuccess = this.m_battle.G(m_target, (EWarrior)VQ.C(5944));
                      break;
                    case 2:
                      actSuccess = this.m_battle.G(m_target, (EWarrior)VQ.C(5948));
                      break;
                  }

                  break;
              }

              break;
            case 1:
              // Enchantments are tried only when the target's M passes the XP.H check; otherwise
              // actSuccess keeps its starting value.
              if (XP.H(((W)this.m_target).M, XP.D(VQ.cte(5952))))
              {
                // Enchantment items are matched in two ranges of four ids, each mapped to its own
                // EEnchantment.
                switch ((int)m_improve - VQ.C(5956))
                {
                  case 0:
                    actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5964));
                    break;
                  case 1:
                    actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5968));
                    break;
                  case 2:
                    actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5972));
                    break;
                  case 3:
                    actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5976));
                    break;
                  default:
                    switch ((int)m_improve - VQ.C(5960))
                    {
                      case 0:
                        actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5988));
                        break;
                      case 1:
                        actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5980));
                        break;
                      case 2:
                        actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5984));
                        break;
                      case 3:
                        actSuccess = this.FindSpotForSpellForTowers(m_target, (EEnchantment)VQ.C(5992));
                        break;
                    }

                    break;
                }
              }

              break;
          }

          // The resource is deducted only after a successful action, so a failed placement costs
          // nothing.
          if (actSuccess)
          {
            this.m_battle.GameResourcesCurrent.E(this.m_costResource, this.m_cost);
          }
        }

        // Once the item is affordable, the choice is cleared whether or not a target existed or
        // the action worked, so Act picks again on the next tick.
        m_improve = (EMarketplaceItem)VQ.C(5996);
        m_target = null;
      }
    }

    /// <summary>
    /// Must run before the first Update, which reads m_battle; actionCooldown becomes the period of
    /// the cooldown timer.
    /// </summary>
    public void Setup(Battle battle, XP delay, XP actionCooldown)
    {
      m_battle = battle;
      m_initialDelay = delay;
      m_delay = actionCooldown;
    }

    // Names A.VC, A.WC and A.YC use: D = Setup, lr = m_battle, lm = m_improve,
    // ls = m_target.
    public void D(Battle battle, XP delay, XP actionCooldown)
    {
      Setup(battle, delay, actionCooldown);
    }

    protected Battle lr
    {
      get => m_battle;
      set => m_battle = value;
    }

    protected EMarketplaceItem lm
    {
      get => m_improve;
      set => m_improve = value;
    }

    protected V ls
    {
      get => m_target;
      set => m_target = value;
    }

    /// <summary>
    /// Each call advances the cooldown by f; once it fires, an item is chosen and priced if needed,
    /// then attempted.
    /// </summary>
    public void Update(XP f)
    {
      if (m_actionCooldown.dal(f, m_delay))
      {
        if ((int)m_improve == VQ.C(6000))
        {
          Act();
          if ((int)m_improve != VQ.C(6004))
          {
            // The resource type comes back through ref, so m_costResource always matches the cost
            // just fetched.
            this.m_cost = m_battle.ItemManager.C(this.m_improve, ref this.m_costResource);
          }
        }

        if ((int)m_improve != VQ.C(6008))
        {
          ImproveAct();
        }
      }
    }
  }

  /// <summary>
  /// Holds count requirements and weighted plan items for one side, which is learned from the first
  /// plan item that names a building or warrior.
  /// </summary>
  public sealed class StationImprover
  {
    /// <summary>
    /// Count requirements checked by CanDoImprove.
    /// </summary>
    protected List<BuildThis> m_buildThis = new List<BuildThis>();
    protected List<StationImprover.PlanOfActionItem> m_poaItem = new List<StationImprover.PlanOfActionItem>();
    protected Battle m_battle;
    protected ESide m_side;

    public StationImprover(Battle battle)
    {
      m_battle = battle;
    }

    public void AddPlanThisCount(StationImprover.CountableThingType thingType, int count)
    {
      m_buildThis.Add(new StationImprover.BuildThis(thingType, count));
    }

    /// <summary>
    /// The side comes from the item's building or warrior through FJ; it is stored only while
    /// m_side is still zero, so the first item that yields a side decides it.
    /// </summary>
    public void AddPOAItem(EStrategicOption option, EMarketplaceItem marketItem, List<XP> targetChance)
    {
      m_poaItem.Add(new StationImprover.PlanOfActionItem(option, marketItem, targetChance));
      ESide side = (ESide)VQ.C(6020);
      if (option == EStrategicOption.ConstructBuilding || option == EStrategicOption.UpgradeBuilding)
      {
        ELevelObj levelObj = Marketplace.cxy(marketItem);
        side = FJ.cxc(levelObj);
      }
      else if (option == EStrategicOption.RecruitWarrior)
      {
        EWarrior warrior = Marketplace.cxx(marketItem);
        side = FJ.cxf(warrior);
      }

      if (m_side == 0)
      {
        m_side = side;
      }
    }

    /// <summary>
    /// Any met count requirement decides the result at once, before the plan list is checked; an
    /// empty plan list gives its own looked-up result.
    /// </summary>
    public bool CanDoImprove()
    {
      foreach (StationImprover.BuildThis buildThis in m_buildThis)
      {
        if (buildThis.MeetsCountRequirement(m_battle, m_side))
        {
          return VQ.C(6024) != 0;
        }
      }

      if (this.m_poaItem.Count == 0)
      {
        return VQ.C(6028) != 0;
      }

      return VQ.C(6032) != 0;
    }

    /// <summary>
    /// Sets each plan item's m_complex weight from its m_targetChance list, indexed by how many of
    /// that thing already exist, and returns the total of all weights.
    /// </summary>
    XP SetupComplexity()
    {
      XP complexity = XP.D(VQ.cte(6036));
      foreach (StationImprover.PlanOfActionItem poai in m_poaItem)
      {
        EMarketplaceItem item = poai.m_option;
        // Items whose case does not set a weight keep this looked-up default, so every item takes
        // part in the total.
        poai.m_complex = XP.D(VQ.cte(6040));
        int complexInd = VQ.C(6044);
        switch (poai.m_strategicOption)
        {
          case EStrategicOption.ConstructBuilding:
          {
            ELevelObj bldgId = Marketplace.cxy(item);
            XP loc = XP.D(VQ.cte(6048));
            // The battle call returns the index and fills loc by ref; the weight is applied only
            // when loc passes the XP.G check.
            complexInd = m_battle.G(bldgId, this.m_side, ref loc);
            if (XP.G(loc, XP.D(VQ.cte(6052))))
            {
              if (complexInd < poai.m_targetChance.Count)
              {
                poai.m_complex = poai.m_targetChance[complexInd];
              }
              else if (poai.m_targetChance.Count > VQ.C(6056))
              {
                poai.m_complex =
                  poai.m_targetChance[poai.m_targetChance.Count - VQ.C(6060)];
              }
            }

            break;
          }
          case EStrategicOption.UpgradeBuilding:
          {
            ELevelObj bldgId = Marketplace.cxy(item);
            // For upgrades the index is the existing building count minus a looked-up offset, used
            // only when the count is above a looked-up minimum.
            int num = m_battle.G(bldgId, this.m_side);
            if (num > VQ.C(6064))
            {
              if (num <= poai.m_targetChance.Count)
              {
                poai.m_complex = poai.m_targetChance[num - VQ.C(6068)];
              }
              else if (poai.m_targetChance.Count > VQ.C(6072))
              {
                poai.m_complex = poai.m_targetChance[poai.m_targetChance.Count - VQ.C(6076)];
              }
            }

            break;
          }
          case EStrategicOption.RecruitWarrior:
          {
            EWarrior warriorId = Marketplace.cxx(item);
            // Counts both the God tally and the warriors already in the world; for example 1 plus
            // 1 gives index 2, so a four-weight list yields its third entry.
            complexInd = m_battle.God.D(warriorId) + m_battle.Game.World.Souls.GetWarriorCount(warriorId);
            if (complexInd < poai.m_targetChance.Count)
            {
              poai.m_complex = poai.m_targetChance[complexInd];
            }
            else if (poai.m_targetChance.Count > VQ.C(6080))
            {
              poai.m_complex = poai.m_targetChance[poai.m_targetChance.Count - VQ.C(6084)];
            }

            break;
          }
        }

        // Weights are summed with XP.E, which AccordingToPlan uses as the range of its random
        // draw.
        complexity = XP.E(complexity, poai.m_complex);
      }

      return complexity;
    }

    /// <summary>
    /// Leaves itemToBuy unset when no side is known; otherwise resets it to the empty item and a
    /// null unit before picking.
    /// </summary>
    // Names A.WC uses: C() = CanDoImprove, C(ref, ref) = AccordingToPlan.
    public bool C()
    {
      return CanDoImprove();
    }

    public void C(ref EMarketplaceItem itemToBuy, ref V unit)
    {
      AccordingToPlan(ref itemToBuy, ref unit);
    }

    /// <summary>
    /// Weighted random pick: a random value in the total weight range is reduced by each item's
    /// weight in turn, and the item that brings it to the threshold wins. If the loop never stops,
    /// the last item wins.
    /// </summary>
    public void AccordingToPlan(ref EMarketplaceItem itemToBuy, ref V unit)
    {
      if (m_side == 0)
      {
        return;
      }

      itemToBuy = (EMarketplaceItem)VQ.C(6088);
      unit = null;
      XP complexityTotal = SetupComplexity();
      // The plan list must be non-empty here, since candidate is read after the loop.
      StationImprover.PlanOfActionItem candidate = null;
      // Weights are recomputed on every call, so they track the current counts.
      XP val = XP.D(UnityEngine.Random.Range(VQ.cte(6092), complexityTotal.dfh()));
      foreach (StationImprover.PlanOfActionItem planItem in m_poaItem)
      {
        candidate = planItem;
        itemToBuy = planItem.m_option;
        val = XP.F(val, planItem.m_complex);
        if (XP.IsLessOrEqual(val, XP.D(VQ.cte(6096))))
        {
          break;
        }
      }

      switch (candidate.m_strategicOption)
      {
        case EStrategicOption.ConstructBuilding:
          ELevelObj buildingId = Marketplace.cxy(itemToBuy);
          // Each option looks up the world object it needs: a place to build, a building to
          // upgrade, or the side's home to recruit from.
          unit = m_battle.Game.World.Timers.D(buildingId, m_side);
          break;
        case EStrategicOption.UpgradeBuilding:
          ELevelObj building = Marketplace.cxy(itemToBuy);
          unit = m_battle.Game.World.Timers.C(building, m_side);
          break;
        case EStrategicOption.RecruitWarrior:
          // The home building type depends on the side: one looked-up side maps to one type, and
          // every other side maps to the other type.
          ELevelObj home = (ELevelObj)((int)m_side != VQ.C(6100) ? VQ.C(6108) : VQ.C(6104));
          unit = m_battle.Game.World.Timers.ctt(home);
          break;
      }

      // Without a unit to act on, itemToBuy is reset, so the caller gets no purchase.
      if (unit == null)
      {
        itemToBuy = (EMarketplaceItem)VQ.C(6112);
      }
    }


    /// <summary>
    /// A count threshold on buildings, castles or units; CanDoImprove checks it.
    /// </summary>
    protected sealed class BuildThis
    {
      public StationImprover.CountableThingType m_thingType;
      public int m_count;

      public BuildThis(StationImprover.CountableThingType thingType, int count)
      {
        m_thingType = thingType;
        m_count = count;
      }

      /// <summary>
      /// Adds up weighted counts of side-specific objects and returns true only when the sum is
      /// strictly greater than m_count.
      /// </summary>
      public bool MeetsCountRequirement(Battle battle, ESide side)
      {
        int found = VQ.C(6116);
        switch (m_thingType)
        {
          case CountableThingType.Buildings:
            if ((int)side == VQ.C(6120))
            {
              found += battle.Game.World.Timers.C((ELevelObj)VQ.C(6124)).Count;
              // The second building type counts several times, by a looked-up multiplier.
              found += battle.Game.World.Timers.C((ELevelObj)VQ.C(6128)).Count * VQ.C(6132);
            }
            else
            {
              found += battle.Game.World.Timers.C((ELevelObj)VQ.C(6136)).Count;
              found += battle.Game.World.Timers.C((ELevelObj)VQ.C(6140)).Count * VQ.C(6144);
            }

            break;

          case CountableThingType.Castles:
            if ((int)side == VQ.C(6148))
            {
              found += battle.Game.World.Timers.C((ELevelObj)VQ.C(6152)).Count;
            }
            else
            {
              found += battle.Game.World.Timers.C((ELevelObj)VQ.C(6156)).Count;
            }

            break;

          case CountableThingType.Units:
            if ((int)side == VQ.C(6160))
            {
              found += battle.God.D((EWarrior)VQ.C(6164));
              found += battle.God.D((EWarrior)VQ.C(6168)) * VQ.C(6172);
              found += battle.God.D((EWarrior)VQ.C(6176)) * VQ.C(6180);
            }
            else
            {
              found += battle.God.D((EWarrior)VQ.C(6184));
              found += battle.God.D((EWarrior)VQ.C(6188)) * VQ.C(6192);
              found += battle.God.D((EWarrior)VQ.C(6196)) * VQ.C(6200);
            }

            // Unit totals also add the side's souls in the world on top of the weighted God
            // tallies.
            found += battle.Game.World.Souls.GetSideCount(side);
            break;
        }

        return found > m_count;
      }
    }


    /// <summary>
    /// One purchasable option with its weight list; m_complex is rewritten by SetupComplexity on
    /// every pick.
    /// </summary>
    protected sealed class PlanOfActionItem
    {
      public EStrategicOption m_strategicOption;
      public EMarketplaceItem m_option;
      public List<XP> m_targetChance;
      public XP m_complex;

      public PlanOfActionItem(EStrategicOption poaOption, EMarketplaceItem itemToBuy, List<XP> targetProbabilityWeights)
      {
        m_strategicOption = poaOption;
        m_option = itemToBuy;
        m_targetChance = targetProbabilityWeights;
      }
    }

    public enum CountableThingType
    {
      Buildings,
      Units,
      Castles
    }
  }

  /// <summary>
  /// Drives one side's attack cycle: Setup waits for a reason to attack, Acting attacks until
  /// losses or home damage force EndTurn, and any other state resets to Setup.
  /// </summary>
  public sealed class TacticianFinite
  {
    public enum State
    {
      Setup,
      Acting,
      EndTurn,
      Done
    }

    protected enum BestState
    {
      Idle,
      TakeCastle,
      FightUnits,
      Explore,
      Garrison,
      Regroup
    }

    protected State m_state;
    protected Battle m_battle;
    protected ESide m_side;
    protected BestState m_bestState;
    protected OM m_orderDelay = new OM();
    /// <summary>
    /// Overwritten in the constructor; the constructor's value is the gap between order checks in
    /// C.
    /// </summary>
    protected XP m_orderDelayMax = XP.D(VQ.cte(6540));
    /// <summary>
    /// Fraction of the starting army value at which Acting gives up; ResetForNextTactic sets it.
    /// </summary>
    protected XP m_withdrawBelow = XP.D(VQ.cte(6544));
    protected OM m_fearTimer = new OM();

    public TacticianFinite(Battle battle, ESide tacticianSide, XP orderDelay)
    {
      m_battle = battle;
      m_side = tacticianSide;
      // Derived by CQ.F from the tactician's minimum and maximum action delays and the orderDelay
      // argument.
      m_orderDelayMax = CQ.F(Global.Consts.Battle.AI.Tactician.ActionDelayMax,
        Global.Consts.Battle.AI.Tactician.ActionDelayMin, orderDelay);
    }

    public State StateMind
    {
      get => m_state;
      // Assigning the current state does nothing; only a real change to one of two looked-up
      // states notifies the battle for this side.
      set
      {
        if (m_state != value)
        {
          m_state = value;
          State current = m_state;
          if ((int)current == VQ.C(6204))
          {
            m_battle.G(m_side, VQ.C(6216) != 0);
          }
          else if ((int)current == VQ.C(6208))
          {
            m_battle.G(m_side, VQ.C(6212) != 0);
          }
        }
      }
    }

    /// <summary>
    /// One battle step (the AI driver OC steps it
    /// every battle step): after each order delay the side starts an attack (Acting) when the day
    /// time favours it or its army outweighs the enemy's, and while attacking it withdraws
    /// (EndTurn) when its home is low or its army keeps no more than m_withdrawBelow of the value
    /// it set out with; after a withdrawal it sets up the next tactic.
    /// </summary>
    public void C(XP step)
    {
      if (!m_orderDelay.dal(step, m_orderDelayMax))
      {
        return;
      }

      // For example, a side that set out with a value of 100 and has m_withdrawBelow at 0.4 moves
      // to EndTurn once its value drops to 40 or below.
      switch (m_state)
      {
        case State.Setup:
          if (IsFearTime() || MyUnitsOutnumberYou())
          {
            // The reset runs before the switch to Acting, so the baseline army value that Acting
            // compares against is captured at the start of the attack.
            ResetForNextTactic(true);
            StateMind = State.Acting;
          }

          break;
        case State.Acting:
          if (HasLowHomeHP() ||
              XP.IsLessOrEqual(TotalUnitGameValue(), XP.C(m_battle.God.C(m_side).D, m_withdrawBelow)))
          {
            StateMind = State.EndTurn;
          }

          break;
        // EndTurn and Done both land here, with the default withdrawal threshold and a new
        // baseline.
        default:
          ResetForNextTactic(false);
          StateMind = State.Setup;
          break;
      }
    }

    /// <summary>
    /// Sums the God.C tallies of three side-specific warrior types.
    /// </summary>
    protected int TotalUnits(bool neutralToo)
    {
      int Total = VQ.C(6220);
      if ((int)m_side == VQ.C(6224))
      {
        Total += m_battle.God.C((EWarrior)VQ.C(6228));
        Total += m_battle.God.C((EWarrior)VQ.C(6232));
        Total += m_battle.God.C((EWarrior)VQ.C(6236));
      }
      else
      {
        Total += m_battle.God.C((EWarrior)VQ.C(6240));
        Total += m_battle.God.C((EWarrior)VQ.C(6244));
        Total += m_battle.God.C((EWarrior)VQ.C(6248));
      }

      return Total;
    }

    /// <summary>
    /// Looks for a unit whose M passes XP.H and whose position's cmu lies on a side-dependent side
    /// of a looked-up bound; the comparison direction flips between sides.
    /// </summary>
    protected bool HasLowHPUnits(ESide side)
    {
      LinkedList<BC> unitList = m_battle.Game.World.Rules.C(side);

      foreach (BC unit in unitList)
      {
        if (XP.H(((W)unit).M, XP.D(VQ.cte(6252))))
        {
          bool highlow = false;
          if ((int)side == VQ.C(6256))
          {
            AQ unitPos = ((L)unit).Position;
            highlow = XP.H(unitPos.cmu, XP.D(VQ.cte(6260)));
          }
          else
          {
            highlow = XP.G(((L)unit).Position.cmu, XP.D(VQ.cte(6264)));
          }

          if (highlow)
          {
            return VQ.C(6268) != 0;
          }
        }
      }

      return VQ.C(6272) != 0;
    }

    protected bool HasDamagedUnits()
    {
      LinkedList<BC> unitList = m_battle.Game.World.Rules.C(m_side);
      foreach (BC unit in unitList)
      {
        if (XP.H(((W)unit).M, XP.D(VQ.cte(6276))))
        {
          return VQ.C(6280) != 0;
        }
      }

      return VQ.C(6284) != 0;
    }

    protected bool HasWoundedUnits()
    {
      foreach (V unit in m_battle.Game.World.Timers.C(m_side))
      {
        ELevelObj level = unit.LevelObj;
        if ((int)level == VQ.C(6288) || (int)level == VQ.C(6292))
        {
          foreach (AL enchant in unit.Soul.Prisoners.Warriors)
          {
            XP totalDmg = XP.D(enchant.ValueB, enchant.ValueA);
            if (XP.G(totalDmg, Global.Consts.Battle.AI.Tactician.MinHPForHealthyWarrior) &&
                XP.H(enchant.I, XP.D(VQ.cte(6296))))
            {
              return VQ.C(6300) != 0;
            }
          }
        }
      }

      return VQ.C(6304) != 0;
    }

    /// <summary>
    /// When the home unit is missing, a looked-up result is returned instead of a health check.
    /// </summary>
    protected bool HasLowHomeHP()
    {
      ELevelObj home = (ELevelObj)((int)m_side != VQ.C(6308) ? VQ.C(6316) : VQ.C(6312));
      V unit = m_battle.Game.World.Timers.ctt(home);
      if (unit != null)
      {
        // HP comes from XP.D of the unit's M and N, which is compared with the HomeLowOnHP
        // constant.
        XP HP = XP.D(((W)unit).M, ((W)unit).N);
        return XP.IsLessOrEqual(HP, Global.Consts.Battle.AI.Tactician.HomeLowOnHP);
      }

      return VQ.C(6320) != 0;
    }

    /// <summary>
    /// Same warrior types as TotalUnits, but counted through God.D instead of God.C.
    /// </summary>
    protected int TotalWarriorCount()
    {
      int total = VQ.C(6324);
      if ((int)m_side == VQ.C(6328))
      {
        total += m_battle.God.D((EWarrior)VQ.C(6332));
        total += m_battle.God.D((EWarrior)VQ.C(6336));
        total += m_battle.God.D((EWarrior)VQ.C(6340));
      }
      else
      {
        total += m_battle.God.D((EWarrior)VQ.C(6344));
        total += m_battle.God.D((EWarrior)VQ.C(6348));
        total += m_battle.God.D((EWarrior)VQ.C(6352));
      }

      return total;
    }

    /// <summary>
    /// The army value is the sum of M over the side's units, plus, for one looked-up side, the
    /// ValueB of prisoners and freed prisoners held in one building type.
    /// </summary>
    protected XP TotalUnitGameValue()
    {
      XP val = XP.D(VQ.cte(6356));
      foreach (BC unit in m_battle.Game.World.Rules.C(m_side))
      {
        val = XP.E(val, ((W)unit).M);
      }

      if ((int)m_side == VQ.C(6360))
      {
        foreach (V uniteye in m_battle.Game.World.Timers.C((ELevelObj)VQ.C(6364)))
        {
          foreach (AL enchant in uniteye.Soul.Prisoners.Warriors)
          {
            val = XP.E(val, enchant.ValueB);
          }

          foreach (AL enchantDef in uniteye.Soul.FreedPrisoners.Warriors)
          {
            val = XP.E(val, enchantDef.ValueB);
          }
        }
      }

      return val;
    }

    /// <summary>
    /// Sums M over the units of the side that FJ.C maps m_side to, which serves as the opposing
    /// value in MyUnitsOutnumberYou.
    /// </summary>
    protected XP TotalUnitsOnMap()
    {
      XP val = XP.D(VQ.cte(6368));
      ESide side1 = FJ.C(m_side);
      foreach (V unit in m_battle.Game.World.Timers.C(side1))
      {
        val = XP.E(val, ((W)unit).M);
      }

      return val;
    }

    protected bool CheckFearTimer()
    {
      return (m_fearTimer.D() ? 1 : 0) == VQ.C(6372);
    }

    /// <summary>
    /// A firing fear timer gives a looked-up result directly; otherwise the answer depends on
    /// whether the current day time matches the side's day time.
    /// </summary>
    protected bool IsFearTime()
    {
      EDayTime time = (EDayTime)((int)m_side != VQ.C(6376) ? VQ.C(6384) : VQ.C(6380));
      bool ret = (this.CheckFearTimer() ? VQ.C(6388) : (m_battle.BattleTime.DayTime == time ? 1 : 0)) != 0;
      return ret;
    }

    protected bool MyUnitsOutnumberYou()
    {
      XP mine = TotalUnitGameValue();
      XP theirs = TotalUnitsOnMap();
      return XP.G(theirs, mine);
    }

    /// <summary>
    /// Notifies the battle, clears the best state and stores the current army value as the baseline
    /// D, which the Acting check multiplies by m_withdrawBelow.
    /// </summary>
    protected void ResetForNextTactic(bool evalDamage)
    {
      m_battle.G(m_side, VQ.C(6512) != 0);
      m_bestState = (BestState)VQ.C(6516);
      m_battle.God.C(m_side).D = TotalUnitGameValue();
      m_battle.God.C(m_side).C = XP.D(VQ.cte(6520));

      if (evalDamage)
      {
        // Larger armies get a different withdrawal threshold: the low constant up to one count
        // bound, the high one up to a second bound, and a random value above that.
        int total = TotalUnits(VQ.C(6524) != 0);
        if (total <= VQ.C(6528))
        {
          m_withdrawBelow = Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatLow;
        }
        else if (total <= VQ.C(6532))
        {
          m_withdrawBelow = Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatHigh;
        }
        else
        {
          m_withdrawBelow = XP.D(UnityEngine.Random.Range(
            Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatLow.dfh(),
            VQ.cte(6536)));
        }
      }
      else
      {
        m_withdrawBelow = Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatDefault;
      }
    }
  }
}
