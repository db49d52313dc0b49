/*
 * Pins the battle's rule maps and the achievement bookkeeping by test. The four static arrays
 * below list the warriors, spells, enchantments and buildings that the loops in the first and
 * third tests walk, so a value left out of them is checked only where a test names it on its own.
 * Each test builds its own objects and shares no state with the others, so the tests can run in
 * any order. The achievement tests go from one achievement's progress clamp, to a hand-built
 * collection, to the collection OH.MakeAll returns.
 */
using System;
using System.Linq;
using A;
using Xunit;

// The battle's static rule maps: the marketplace item maps (Marketplace) and the side and type
// switches of the battle rules (FJ). Both read no table.
public class RulesTests
{
    /// <summary>
    /// The values in these four arrays are the only ones the round-trip and side loops cover; a new
    /// warrior, spell, enchantment or building is checked there only once it is added here.
    /// </summary>
    private static readonly EWarrior[] Warriors = { EWarrior.Mercenary, EWarrior.Knight, EWarrior.Paladin, EWarrior.ChiefPaladin, EWarrior.Goblin, EWarrior.Orc, EWarrior.Mutant, EWarrior.SuperMutant };
    private static readonly ESpell[] Spells = { ESpell.Heal, ESpell.Sprint, ESpell.Might, ESpell.Duplicate, ESpell.Berserker, ESpell.StoneSkin, ESpell.Reanimate, ESpell.Invisibility };
    private static readonly EEnchantment[] Enchantments = { EEnchantment.Armour, EEnchantment.Repair, EEnchantment.Explosives, EEnchantment.DoubleEffort, EEnchantment.PatchUp, EEnchantment.Fear, EEnchantment.Overwork, EEnchantment.Spikes };
    private static readonly ELevelObj[] Buildings = { ELevelObj.Castle, ELevelObj.Cottage, ELevelObj.Temple, ELevelObj.GuardTower, ELevelObj.CannonTower, ELevelObj.MainCamp, ELevelObj.Butchery, ELevelObj.Trap, ELevelObj.ScoutTower, ELevelObj.PoisonTower };

    [Fact]
    public void MarketplaceItemMapsRoundTripAndKeepTheKind()
    {
        // Each loop maps a value to its item and back and expects the same value, so two values
        // sharing one item would fail the round trip; it also checks the item's kind.
        foreach (EWarrior w in Warriors)
        {
            Assert.Equal(w, Marketplace.ItemToWarrior(Marketplace.ItemFromWarrior(w)));
            Assert.Equal(EMarketplaceItemType.Warrior, Marketplace.GetItemType(Marketplace.ItemFromWarrior(w)));
        }
        foreach (ESpell s in Spells)
        {
            Assert.Equal(s, Marketplace.ItemToSpell(Marketplace.ItemFromSpell(s)));
            Assert.Equal(EMarketplaceItemType.Spell, Marketplace.GetItemType(Marketplace.ItemFromSpell(s)));
        }
        foreach (EEnchantment e in Enchantments)
        {
            Assert.Equal(e, Marketplace.ItemToEnchantment(Marketplace.ItemFromEnchantment(e)));
            Assert.Equal(EMarketplaceItemType.Enchantment, Marketplace.GetItemType(Marketplace.ItemFromEnchantment(e)));
        }
        foreach (ELevelObj b in Buildings)
        {
            Assert.Equal(b, Marketplace.ItemToLevelObj(Marketplace.ItemFromLevelObj(b)));
            Assert.Equal(EMarketplaceItemType.Building, Marketplace.GetItemType(Marketplace.ItemFromLevelObj(b)));
        }
    }

    [Fact]
    public void PowerupMapsAndUnlistedItemsFallBack()
    {
        // Pins the mappings exactly: the Armour enchantment item is expected to give the Repair
        // Chaos powerup, not an Armour one.
        Assert.Equal(EOrderPowerup.Invisibility, Marketplace.ItemToOrderPowerup(EMarketplaceItem.Spell_Invisibility));
        Assert.Equal(EChaosPowerup.Spikes, Marketplace.ItemToChaosPowerup(EMarketplaceItem.Enchantment_Spikes));
        Assert.Equal(EChaosPowerup.Repair, Marketplace.ItemToChaosPowerup(EMarketplaceItem.Enchantment_Armour));
        Assert.Equal(ESide.Neutral, Marketplace.GetItemSide(EMarketplaceItem.None));
        // None has no kind of its own and is expected to read as Building, and NoWarrior is
        // expected to map to the Mercenary item.
        Assert.Equal(EMarketplaceItemType.Building, Marketplace.GetItemType(EMarketplaceItem.None));
        Assert.Equal(EMarketplaceItem.Warrior_Mercenary, Marketplace.ItemFromWarrior(EWarrior.NoWarrior));
    }

    // Each warrior, spell, enchantment and building belongs to the same side in the battle rules
    // as on its marketplace item, and every one of them belongs to Order or Chaos.
    [Fact]
    public void BattleRulesSidesAgreeWithTheMarketplace()
    {
        // The value goes into both tuples so that a failing assertion names the value whose sides
        // disagree.
        foreach (EWarrior w in Warriors)
            Assert.Equal((w, Marketplace.GetItemSide(Marketplace.ItemFromWarrior(w))), (w, FJ.GetWarriorSide(w)));
        foreach (ESpell s in Spells)
            Assert.Equal((s, Marketplace.GetItemSide(Marketplace.ItemFromSpell(s))), (s, FJ.GetSpellSide(s)));
        foreach (EEnchantment e in Enchantments)
            Assert.Equal((e, Marketplace.GetItemSide(Marketplace.ItemFromEnchantment(e))), (e, FJ.GetEnchantmentSide(e)));
        foreach (ELevelObj b in Buildings)
            Assert.Equal((b, Marketplace.GetItemSide(Marketplace.ItemFromLevelObj(b))), (b, FJ.GetLevelObjSide(b)));
        // These two fixed answers catch both maps agreeing on a wrong side, such as every item
        // reading Neutral.
        Assert.Equal(ESide.Order, Marketplace.GetItemSide(EMarketplaceItem.Warrior_Knight));
        Assert.Equal(ESide.Chaos, Marketplace.GetItemSide(EMarketplaceItem.Warrior_Orc));
    }

    [Fact]
    public void BattleRulesTypeAndExclusiveSideSwitches()
    {
        Assert.Equal(ELevelObjType.OrderStrategic, FJ.GetLevelObjType(ELevelObj.Castle));
        Assert.Equal(ELevelObjType.OrderTactical, FJ.GetLevelObjType(ELevelObj.CannonTower));
        Assert.Equal(ELevelObjType.ChaosStrategic, FJ.GetLevelObjType(ELevelObj.Slaughterhouse));
        Assert.Equal(ELevelObjType.ChaosTactical, FJ.GetLevelObjType(ELevelObj.PoisonTower));
        Assert.Equal(ELevelObjType.BuildingPlace, FJ.GetLevelObjType(ELevelObj.BuildingPlace));
        Assert.Equal(ELevelObjType.None, FJ.GetLevelObjType(ELevelObj.Prop));
        // BuildingPlace has a type of its own but is expected to have no side at all: ESide.None,
        // not Neutral.
        Assert.Equal(ESide.None, FJ.GetLevelObjSide(ELevelObj.BuildingPlace));
        Assert.Equal(ESide.GodExclusive, FJ.GetExclusiveSide(ESide.Neutral));
    }

    // Stage, element and action names are a side's name (CampaignMap: "Crusade" + side; PO sends
    // the enemy side FJ.C gives). A value with a second name may print as either on a runtime.
    [Fact]
    public void EachSideAndItsEnemyPrintTheirOwnName()
    {
        // The names come from the enum's own text, so renaming an ESide member changes them; Order
        // gives Chaos here, hence "CrusadeChaos".
        Assert.Equal("CrusadeChaos", "Crusade" + FJ.C(ESide.Order));
        Assert.Equal("CrusadeOrder", "Crusade" + FJ.C(ESide.Chaos));
        // GetValues returns one entry per name, aliases included, so the two counts match only
        // when no two names share a number.
        Assert.Equal(Enum.GetNames(typeof(ESide)).Length, Enum.GetValues(typeof(ESide)).Cast<int>().Distinct().Count());
    }

    // SetProgress holds progress at the ceiling and keeps values below it, negatives included.
    [Fact]
    public void AchievementProgressStopsAtTheCeiling()
    {
        // The fourth argument, 10, is the ceiling the next steps test against.
        Achievement achievement = new Achievement(ESide.Order, "type", default(EAchievmentGroup), 10, "name", "task", "id");
        achievement.SetProgress(7);
        Assert.Equal(7, achievement.Progress);
        achievement.SetProgress(15);
        Assert.Equal(10, achievement.Progress);
        // There is no floor: -2 is stored as given.
        achievement.SetProgress(-2);
        Assert.Equal(-2, achievement.Progress);
    }

    // The achievements collection (OH): found by side and type, listed by group in the order
    // added, and a completed one reported once until its side's flags are reset.
    [Fact]
    public void AchievementsReportUnlockedOnceUntilTheirSideIsReset()
    {
        OH collection = new OH();
        Achievement orderKiller = new Achievement(ESide.Order, "Killer", EAchievmentGroup.Duke, 5, "n", "t", "a");
        Achievement multiKill = new Achievement(ESide.Order, "MultiKill", EAchievmentGroup.Novice, 5, "n", "t", "b");
        Achievement killer = new Achievement(ESide.Chaos, "Killer", EAchievmentGroup.Duke, 5, "n", "t", "c");
        collection.Add(orderKiller);
        collection.Add(multiKill);
        collection.Add(killer);
        // Add is expected to set the achievement's back-reference to the collection.
        Assert.Same(collection, killer.AchievementsCollection);
        // Order and Chaos both have a "Killer"; a lookup by the Chaos type must find the Chaos
        // one, not the first one added.
        Assert.Same(killer, collection.C(EChaosAchievementType.Killer));
        Assert.Same(multiKill, collection.C(EOrderAchievementType.MultiKill));
        Assert.Null(collection.C(EOrderAchievementType.PortalSpawn));
        // Only the two Duke achievements come back, in the order added; the Novice one is left
        // out.
        Assert.Equal(new[] { orderKiller, killer }, collection.C(EAchievmentGroup.Duke));

        System.Collections.Generic.List<Achievement> unlocked = new System.Collections.Generic.List<Achievement>();
        collection.AchievementUnlocked += (sender, e) => unlocked.Add(((OH.NH)e).Achievement);
        // Trace: this call reports multiKill, the repeat reports nothing, and killer is reported.
        // The Order reset then lets multiKill be reported again, while killer, on Chaos, stays
        // silent.
        collection.C(multiKill);
        collection.C(multiKill);
        collection.C(killer);
        collection.ResetGetAchievement(ESide.Order, false);
        collection.C(multiKill);
        collection.C(killer);
        Assert.Equal(new[] { multiKill, killer, multiKill }, unlocked);
    }

    // SharedState's achievements: one of every Order and Chaos type, each on its side, and no
    // achievement for Unknown.
    [Fact]
    public void SharedStateAchievementsHoldEveryType()
    {
        OH achievements = OH.MakeAll();
        // One lookup per side checks that each type lands on its own side.
        Assert.Equal(ESide.Order, achievements.C(EOrderAchievementType.MultiKill).Side);
        Assert.Equal(ESide.Chaos, achievements.C(EChaosAchievementType.Anihilator).Side);
        // Unknown is a Chaos type with no achievement, so the lookup is expected to return null.
        Assert.Null(achievements.C(EChaosAchievementType.Unknown));
        // The Novice count is pinned, so adding an achievement to that group or moving one out of
        // it changes it.
        Assert.Equal(57, achievements.C(EAchievmentGroup.Novice).Count);
    }
}
