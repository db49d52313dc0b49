using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// The battle's AI driver (Battle.AI). Each battle step it steps the AI improvers, while its
    /// controller's mode lets the AI act; the tutorial switches that mode.
    /// </summary>
    public sealed class OC
    {
        private readonly AIController controller = new AIController();
        private readonly List<BD> improvers = new List<BD>();
        // The computer's side besides the improvers: building upgrades and when to attack.
        private AD upgrader;
        private BattleAI.TacticianFinite tactician;

        public AIController Controller
        {
            get { return controller; }
        }

        /// <summary>
        /// Set-up (Battle's set-up calls it for a battle against the computer, once the GUI's
        /// marketplace exists): the computer plays the given side with the items the battle lets
        /// that side use, recruiting warriors (YC), casting enchantments (VC), building and
        /// upgrading after a plan (WC with a StationImprover), upgrading buildings (AD) and
        /// choosing when to attack (TacticianFinite), all tuned by the difficulty. Every item gets
        /// the same weight.
        /// </summary>
        public void C(Battle battle, ESide side, XP difficulty)
        {
            YC recruiter = new YC();
            recruiter.D(battle, difficulty);
            VC enchanter = new VC();
            enchanter.D(battle, difficulty);
            FD plan = new FD(battle);
            WC builder = new WC();
            builder.D(battle, difficulty);
            builder.D(plan);
            foreach (EMarketplaceItem item in side == ESide.Order ? battle.ItemManager.C() : battle.ItemManager.D())
            {
                if (!battle.I(item))
                {
                    continue;
                }

                switch (Marketplace.cxs(item))
                {
                    case EMarketplaceItemType.Building:
                        plan.AddPOAItem(EStrategicOption.ConstructBuilding, item, new List<XP> { XP.D(1.0) });
                        plan.AddPOAItem(EStrategicOption.UpgradeBuilding, item, new List<XP> { XP.D(1.0) });
                        break;
                    case EMarketplaceItemType.Warrior:
                        recruiter.D(item, XP.D(1.0));
                        break;
                    case EMarketplaceItemType.Enchantment:
                        enchanter.D(Marketplace.cxw(item));
                        break;
                }
            }

            improvers.Add(recruiter);
            improvers.Add(enchanter);
            improvers.Add(builder);
            upgrader = new AD();
            upgrader.C(battle, side, difficulty);
            tactician = new BattleAI.TacticianFinite(battle, side, difficulty);
        }

        public void C(XP step)
        {
            if (controller.CurrentMode == AIController.Mode.Disabled)
            {
                return;
            }

            foreach (BD improver in improvers)
            {
                improver.Update(step);
            }

            if (upgrader != null)
            {
                upgrader.C(step);
                tactician.C(step);
            }
        }

        /// <summary>
        /// A building left the battle (destroyed or sold): no improver acts on it any more.
        /// </summary>
        public void C(V unit)
        {
            foreach (BD improver in improvers)
            {
                improver.UnitDied(unit);
            }
        }
    }
}
