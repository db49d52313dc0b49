/*
 * Runs a frame-locked exchange of player commands with an action server. Local input is encoded as
 * short text actions and buffered, and the whole buffer is sent once per update. Incoming batches
 * are split, stamped with the latest server frame and queued. The update method C(XP) sends the
 * one-time setup, then polls the server, then flushes the outgoing buffer. ddb advances the local
 * frame and replays the actions queued for that frame through ExecuteAction, which matches each
 * action's prefix or suffix and calls into Battle and the world. C(Battle, Game) must run before
 * any other member, since they all read m_game or m_battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class PO
    {
        /// <summary>
        /// Set by C(Battle, Game); receives every decoded action in ExecuteAction.
        /// </summary>
        protected Battle m_battle;
        protected Game m_game;
        protected XP m_stepTime = XP.D(VQ.cte(63734));
        /// <summary>
        /// Read by dda, and only when the server frame is ahead of the local frame.
        /// </summary>
        protected bool m_waitForServer;
        /// <summary>
        /// Actions produced during this update, joined by ccd; C(XP) sends the whole string in one
        /// call and then clears it.
        /// </summary>
        protected string m_outgoingActions = string.Empty;
        /// <summary>
        /// Local frame counter, advanced only by ddb; queued actions run when it reaches the frame
        /// they were stamped with.
        /// </summary>
        protected int m_currentFrame = VQ.C(63738);
        /// <summary>
        /// Latest frame number announced by the server and parsed in ReceiveActions; every incoming
        /// action after that announcement is queued under it.
        /// </summary>
        protected int m_serverFrame = VQ.C(63742);

        /// <summary>
        /// Incoming actions keyed by the server frame that was current when they arrived. ddb runs
        /// a frame's list in arrival order once m_currentFrame equals that key, then removes it.
        /// </summary>
        protected Dictionary<int, List<string>> m_pendingActions = new Dictionary<int, List<string>>();
        protected static readonly XP s_defaultStepTime = XP.D(VQ.cte(63746));

        /// <summary>
        /// Separator placed between actions in an outgoing batch; ReceiveActions splits incoming
        /// batches on it.
        /// </summary>
        public static readonly string ccd = UQ.C(3059);

        public int CurrentFrame
        {
            get
            {
                return this.m_currentFrame;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int get_C()
        {
            return this.CurrentFrame;
        }

        /// <summary>
        /// Set once this player's rules, and the host's shared random seed, have been sent.
        /// </summary>
        protected bool m_setupSent;

        /// <summary>
        /// Once the server has welcomed this client, each player sends its rules; the host (the
        /// player the server welcomed first) sends the shared random seed before them. The server
        /// stamps them with a frame like every action, so both sides seed Global.NetRandom on the
        /// same frame, and each side installs the other's rules (Battle.G(string)), skipping its
        /// own.
        /// </summary>
        protected void SendSetup()
        {
            // This runs on every update but sends only once, and only after the server has
            // welcomed this client, so nothing is queued before a session exists.
            if (this.m_setupSent || !this.m_game.ActionServer.IsWelcomed)
            {
                return;
            }
            this.m_setupSent = true;
            if (this.m_game.ActionServer.IsHost)
            {
                // Queued before the rules, so the seed comes first in the same batch.
                // System.Random.Next returns a non-negative int, which ExecuteAction parses back
                // with int.TryParse.
                this.C(UQ.C(266290) + new System.Random().Next());
            }
            // The side follows the prefix so the receiver can tell whose rules these are. The item
            // data is hex-encoded here and decoded by the matching branch of ExecuteAction.
            this.C(UQ.C(266303) + this.m_game.SharedState.Side + Global.Helper.ConvertStringToHex(this.m_game.SharedState.ItemManager.Serialize()));
        }

        /// <summary>
        /// Returns how far the local simulation trails the server, as the frame difference
        /// converted to time with the multiplayer frame step. For example, server frame 12 and
        /// current frame 9 give a lag of 3 frames.
        /// </summary>
        public XP C()
        {
            int frameLag = this.m_serverFrame - this.m_currentFrame;
            XP result = XP.C(XP.D(frameLag), Global.Consts.Battle.Physics.FixedUpdateStep.MultiplayerMovieFrames);
            return result;
        }

        /// <summary>
        /// Returns server time as a default value until m_serverFrame passes a threshold; after
        /// that it is m_serverFrame converted with the multiplayer frame step.
        /// </summary>
        public XP D()
        {
            XP result = XP.D(VQ.C(63242));
            if (this.m_serverFrame > VQ.C(63246))
            {
                result = XP.C(XP.D(this.m_serverFrame), Global.Consts.Battle.Physics.FixedUpdateStep.MultiplayerMovieFrames);
            }
            return result;
        }

        /// <summary>
        /// Appends one action to the outgoing buffer. ccd goes before it only when the buffer is
        /// already longer than a threshold, which keeps actions separable for ReceiveActions.
        /// </summary>
        public void C(string action)
        {
            if (this.m_outgoingActions.Length > VQ.C(63250))
            {
                this.m_outgoingActions += PO.ccd;
            }
            this.m_outgoingActions += action;
        }

        /// <summary>
        /// Encodes a warrior spawn as prefix, enum name, a shared infix and the 16-bit-encoded
        /// position. The receiver recovers the name by comparing it with each EWarrior's ToString.
        /// </summary>
        public void C(EWarrior warrior, AQ position)
        {
            string encodedPosition = Global.Math.GetEncodedPositionTo16bitInt(position);
            this.C(UQ.C(266132) + warrior.ToString() + UQ.C(266141) + encodedPosition);
        }

        /// <summary>
        /// Same layout as the warrior action but with a level-object prefix; the receiving branch
        /// treats it as a level-up request at that position.
        /// </summary>
        public void C(ELevelObj levelObj, AQ position)
        {
            string encodedPosition = Global.Math.GetEncodedPositionTo16bitInt(position);
            this.C(UQ.C(10750) + levelObj + UQ.C(266141) + encodedPosition);
        }

        /// <summary>
        /// Enchantments use the same layout; the receiver casts at the decoded position.
        /// </summary>
        public void C(EEnchantment enchantment, AQ position)
        {
            string encodedPosition = Global.Math.GetEncodedPositionTo16bitInt(position);
            this.C(UQ.C(266144) + enchantment + UQ.C(266141) + encodedPosition);
        }

        /// <summary>
        /// Spells use the same layout and are also cast at the decoded position.
        /// </summary>
        public void C(ESpell spell, AQ position)
        {
            string encodedPosition = Global.Math.GetEncodedPositionTo16bitInt(position);
            this.C(UQ.C(13206) + spell + UQ.C(266141) + encodedPosition);
        }

        /// <summary>
        /// Encodes this player's side and a position; the receiver finds the object at that
        /// position for that side and passes it to Battle.Q if Battle.den accepts it.
        /// </summary>
        public void C(AQ position)
        {
            string encodedPosition = Global.Math.GetEncodedPositionTo16bitInt(position);
            this.C(UQ.C(266159) + this.m_game.SharedState.Side + UQ.C(266141) + encodedPosition);
        }

        /// <summary>
        /// Select and deselect differ only in prefix. The side comes from FJ.C applied to this
        /// player's side, and the object's UniqueID follows a separator; the receiver parses it
        /// with int.TryParse.
        /// </summary>
        public void C(bool select, int uniqueId)
        {
            ESide side = FJ.C(this.m_game.SharedState.Side);
            this.C(((!select) ? UQ.C(266181) : UQ.C(266168)) + side + UQ.C(3719) + uniqueId);
        }

        public void C(Battle battle, Game game)
        {
            this.m_battle = battle;
            this.m_game = game;
            // Each battle is a new match on the server: a session left from an earlier battle is
            // closed, and Battle connects again while the waiting panel shows.
            game.ActionServer.Disconnect();
        }

        public void dcz()
        {
        }

        /// <summary>
        /// When ActionServer.D is false, or the server frame is not ahead of the local frame, this
        /// returns a fixed value; otherwise it compares m_waitForServer with a fixed value.
        /// </summary>
        public bool dda()
        {
            return (!this.m_game.ActionServer.D || this.m_serverFrame <= this.m_currentFrame) ? VQ.C(63358) != 0 : (this.m_waitForServer ? 1 : 0) == VQ.C(63354);
        }

        /// <summary>
        /// Checks that Substring(start, length) stays inside text. For text of length 10 and start
        /// 3, length 7 passes (3 &lt;= 3) and length 8 fails; a negative start or length also
        /// fails. The parsers below call it before Substring, so a short or malformed action is
        /// ignored instead of throwing.
        /// </summary>
        private static bool HasRange(string text, int start, int length)
        {
            return start >= 0 && length >= 0 && start <= text.Length - length;
        }

        /// <summary>
        /// Dispatches one queued action by prefix, exact value or suffix, tested in this order. An
        /// action that matches an earlier test never reaches a later one. Any input that fails its
        /// bounds or parse checks is dropped with no effect.
        /// </summary>
        protected void ExecuteAction(string action)
        {
            if (action.StartsWith(UQ.C(266132)) && action.Length > VQ.C(63362))
            {
                // The name runs from a fixed offset up to the first separator character, and the
                // encoded position follows it. The checks reject a missing separator, a separator
                // before the name's start, or a position that would start past the end.
                int separatorIndex = action.IndexOf((char)VQ.C(63366));
                if (separatorIndex < 0 || !PO.HasRange(action, VQ.C(63370), separatorIndex - VQ.C(63374)) || separatorIndex + VQ.C(63378) > action.Length)
                {
                    return;
                }
                string warriorName = action.Substring(VQ.C(63370), separatorIndex - VQ.C(63374));
                string encoded = action.Substring(separatorIndex + VQ.C(63378));
                ZP decodedPositionFrom16bitInt = Global.Math.GetDecodedPositionFrom16bitInt(encoded);
                // Only the two planar coordinates come from the action; the third is a fixed
                // value.
                AQ spawnPosition = new AQ(decodedPositionFrom16bitInt.cmr, decodedPositionFrom16bitInt.cms, XP.D(VQ.cte(63382)));
                // Finds the enum value by comparing names across a fixed integer range. An unknown
                // name matches nothing, so the action is dropped.
                for (int i = VQ.C(63386); i < VQ.C(63406); i += VQ.C(63402))
                {
                    EWarrior eWarrior = (EWarrior)i;
                    if (warriorName.Equals(eWarrior.ToString()))
                    {
                        ESide eSide = FJ.cxf(eWarrior);
                        // The warrior's side decides which level object type is looked up as its
                        // spawning building; if that building does not exist, no warrior is
                        // spawned.
                        ELevelObj eLevelObj = (ELevelObj)(((int)eSide != VQ.C(63390)) ? VQ.C(63398) : VQ.C(63394));
                        V building = this.m_battle.Game.World.Timers.ctt(eLevelObj);
                        if (building != null)
                        {
                            this.m_battle.G(eWarrior, spawnPosition, building);
                        }
                        break;
                    }
                }
                return;
            }
            if (action.StartsWith(UQ.C(10750)) && action.Length > VQ.C(63410))
            {
                int separatorIndex = action.IndexOf((char)VQ.C(63414));
                if (separatorIndex < 0 || !PO.HasRange(action, VQ.C(63418), separatorIndex - VQ.C(63422)) || separatorIndex + VQ.C(63426) > action.Length)
                {
                    return;
                }
                string levelObjName = action.Substring(VQ.C(63418), separatorIndex - VQ.C(63422));
                string encoded2 = action.Substring(separatorIndex + VQ.C(63426));
                for (int j = VQ.C(63430); j < VQ.C(63446); j += VQ.C(63442))
                {
                    ELevelObj eLevelObj2 = (ELevelObj)j;
                    if (levelObjName.Equals(eLevelObj2.ToString()))
                    {
                        ZP decodedPositionFrom16bitInt2 = Global.Math.GetDecodedPositionFrom16bitInt(encoded2);
                        ESide side = FJ.cxc(eLevelObj2);
                        V v2 = null;
                        // Two level object types are found by type alone; every other type is
                        // found by the decoded position and its side.
                        if ((int)eLevelObj2 == VQ.C(63434) || (int)eLevelObj2 == VQ.C(63438))
                        {
                            v2 = this.m_game.World.Timers.ctt(eLevelObj2);
                        }
                        else
                        {
                            v2 = this.m_game.World.Timers.C(decodedPositionFrom16bitInt2, side);
                        }
                        if (v2 != null)
                        {
                            // The level-up applies only when the sent position is close enough to
                            // the object, judged from the object's Radius and IconDropDistance.
                            XP distanceSquared = ZP.K(decodedPositionFrom16bitInt2, ZP.D(((L)v2).get_L())).H();
                            XP reach = XP.E(((W)v2).Radius, Global.Consts.Battle.LevelObjs.LevelUp.IconDropDistance);
                            if (XP.IsLessOrEqual(distanceSquared, XP.C(reach, reach)))
                            {
                                GameObject prfbLevelUpIcon = this.m_battle.G(eLevelObj2);
                                bool levelledUp = this.m_battle.G(prfbLevelUpIcon, v2);
                                // When Battle.G reports no level-up, the marketplace item for this
                                // level object type is looked up. Its resource and target cost are
                                // passed to GameResourcesCurrent.cwd, using only the first
                                // matching item.
                                if (!levelledUp)
                                {
                                    EMarketplaceItem marketplaceItemFrom_LevelObj = Marketplace.C(eLevelObj2);
                                    List<TJ> items = ((Marketplace)this.m_battle.BattleGUI.get_C()).Items;
                                    using (List<TJ>.Enumerator enumerator = items.GetEnumerator())
                                    {
                                        while (enumerator.MoveNext())
                                        {
                                            TJ current = enumerator.Current;
                                            if (current.get_C() == marketplaceItemFrom_LevelObj)
                                            {
                                                this.m_battle.GameResourcesCurrent.cwd(current.ItemResource, current.TargetCost);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
                return;
            }
            if (action.StartsWith(UQ.C(266144)) && action.Length > VQ.C(63450))
            {
                int separatorIndex = action.IndexOf((char)VQ.C(63454));
                if (separatorIndex < 0 || !PO.HasRange(action, VQ.C(63458), separatorIndex - VQ.C(63462)) || separatorIndex + VQ.C(63466) > action.Length)
                {
                    return;
                }
                string enchantmentName = action.Substring(VQ.C(63458), separatorIndex - VQ.C(63462));
                string encoded3 = action.Substring(separatorIndex + VQ.C(63466));
                // Enchantments and spells are matched by name the same way; the decoded position
                // is converted with ZP.C before the call to Battle.G.
                for (int k = VQ.C(63470); k < VQ.C(63478); k += VQ.C(63474))
                {
                    EEnchantment eEnchantment = (EEnchantment)k;
                    if (enchantmentName.Equals(eEnchantment.ToString()))
                    {
                        ZP position = Global.Math.GetDecodedPositionFrom16bitInt(encoded3);
                        this.m_battle.G(ZP.C(position), eEnchantment);
                        break;
                    }
                }
                return;
            }
            if (action.StartsWith(UQ.C(13206)) && action.Length > VQ.C(63482))
            {
                int separatorIndex = action.IndexOf((char)VQ.C(63486));
                if (separatorIndex < 0 || !PO.HasRange(action, VQ.C(63490), separatorIndex - VQ.C(63494)) || separatorIndex + VQ.C(63498) > action.Length)
                {
                    return;
                }
                string spellName = action.Substring(VQ.C(63490), separatorIndex - VQ.C(63494));
                string encoded4 = action.Substring(separatorIndex + VQ.C(63498));
                for (int l = VQ.C(63502); l < VQ.C(63510); l += VQ.C(63506))
                {
                    ESpell eSpell = (ESpell)l;
                    if (spellName.Equals(eSpell.ToString()))
                    {
                        ZP position2 = Global.Math.GetDecodedPositionFrom16bitInt(encoded4);
                        this.m_battle.G(ZP.C(position2), eSpell);
                        break;
                    }
                }
                return;
            }
            // Each exact-match action calls Battle.G with a fixed side and flag.
            if (action == UQ.C(266198))
            {
                this.m_battle.G((ESide)VQ.C(63514), VQ.C(63518) != 0);
                return;
            }
            if (action == UQ.C(266221))
            {
                this.m_battle.G((ESide)VQ.C(63522), VQ.C(63526) != 0);
                return;
            }
            if (action.StartsWith(UQ.C(266159)) && action.Length > VQ.C(63530))
            {
                // A slice at a fixed position is compared with one marker string to choose between
                // two sides; the encoded position follows at a fixed offset.
                bool flag2 = action.Substring(VQ.C(63534), VQ.C(63538)).Equals(UQ.C(8113));
                ESide eSide = (ESide)((!flag2) ? VQ.C(63546) : VQ.C(63542));
                string encoded5 = action.Substring(VQ.C(63550));
                ZP decodedPositionFrom16bitInt3 = Global.Math.GetDecodedPositionFrom16bitInt(encoded5);
                V target = this.m_game.World.Timers.C(decodedPositionFrom16bitInt3, eSide);
                if (this.m_battle.den(target))
                {
                    this.m_battle.Q(target);
                }
                return;
            }
            if (action.StartsWith(UQ.C(266168)) || action.StartsWith(UQ.C(266181)))
            {
                bool select = action.StartsWith(UQ.C(266168));
                // The select and deselect prefixes each have their own offset for the remainder,
                // and too short an action is dropped.
                if (action.Length < ((!select) ? VQ.C(63558) : VQ.C(63554)))
                {
                    return;
                }
                string rest = (!select) ? action.Substring(VQ.C(63558)) : action.Substring(VQ.C(63554));
                // The remainder holds a side marker and then the UniqueID; too short a remainder,
                // or an id that is not numeric, drops the action.
                if (!PO.HasRange(rest, VQ.C(63562), VQ.C(63566)) || rest.Length < VQ.C(63578))
                {
                    return;
                }
                bool flag4 = rest.Substring(VQ.C(63562), VQ.C(63566)).Equals(UQ.C(8113));
                ESide flaggedSide = (ESide)((!flag4) ? VQ.C(63574) : VQ.C(63570));
                string idText = rest.Substring(VQ.C(63578));
                int uniqueId;
                if (!int.TryParse(idText, out uniqueId))
                {
                    return;
                }
                // Searches four lists in turn: World.Timers for the flagged side, then for a fixed
                // side, then World.Rules for the flagged side, then for a fixed side. The first
                // UniqueID match wins, so if two objects share an id, the earlier list decides.
                W target = null;
                LinkedList<V> linkedList = this.m_game.World.Timers.C(flaggedSide);
                using (LinkedList<V>.Enumerator enumerator2 = linkedList.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        V current2 = enumerator2.Current;
                        if (current2.UniqueID == uniqueId)
                        {
                            target = current2;
                            break;
                        }
                    }
                }
                if (target == null)
                {
                    linkedList = this.m_game.World.Timers.C((ESide)VQ.C(63582));
                    using (LinkedList<V>.Enumerator enumerator3 = linkedList.GetEnumerator())
                    {
                        while (enumerator3.MoveNext())
                        {
                            V current3 = enumerator3.Current;
                            if (current3.UniqueID == uniqueId)
                            {
                                target = current3;
                                break;
                            }
                        }
                    }
                }
                if (target == null)
                {
                    LinkedList<BC> linkedList2 = this.m_game.World.Rules.C(flaggedSide);
                    using (LinkedList<BC>.Enumerator enumerator4 = linkedList2.GetEnumerator())
                    {
                        while (enumerator4.MoveNext())
                        {
                            BC current4 = enumerator4.Current;
                            if (current4.UniqueID == uniqueId)
                            {
                                target = current4;
                                break;
                            }
                        }
                    }
                }
                if (target == null)
                {
                    LinkedList<BC> linkedList3 = this.m_game.World.Rules.C((ESide)VQ.C(63586));
                    using (LinkedList<BC>.Enumerator enumerator5 = linkedList3.GetEnumerator())
                    {
                        while (enumerator5.MoveNext())
                        {
                            BC current5 = enumerator5.Current;
                            if (current5.UniqueID == uniqueId)
                            {
                                target = current5;
                                break;
                            }
                        }
                    }
                }
                // Targeting is updated with the sender's side, then Battle.H handles a selection
                // or Battle.I a deselection; an id that was not found anywhere does nothing.
                if (target != null)
                {
                    this.m_battle.TargetingManager.C(target, flaggedSide, select);
                    if (select)
                    {
                        this.m_battle.H(target);
                    }
                    else
                    {
                        this.m_battle.I(target);
                    }
                }
                return;
            }
            if (action == UQ.C(266244))
            {
                this.m_battle.G((ESide)VQ.C(63590), VQ.C(63594) != 0);
                return;
            }
            if (action == UQ.C(266267))
            {
                this.m_battle.G((ESide)VQ.C(63598), VQ.C(63602) != 0);
                return;
            }
            if (action.StartsWith(UQ.C(266290)))
            {
                // A seed too short to slice, or not parseable as an int, is ignored and leaves
                // Global.NetRandom unchanged.
                if (action.Length < VQ.C(63606))
                {
                    return;
                }
                string seedText = action.Substring(VQ.C(63606));
                int seed;
                if (!int.TryParse(seedText, out seed))
                {
                    return;
                }
                Global.NetRandom.seed = seed;
                return;
            }
            if (action.StartsWith(UQ.C(266303)))
            {
                // The side marker sits at a fixed offset, and the hex payload follows it.
                if (!PO.HasRange(action, VQ.C(63610), VQ.C(63614)) || action.Length < VQ.C(63626))
                {
                    return;
                }
                ESide senderSide = (ESide)((!action.Substring(VQ.C(63610), VQ.C(63614)).Equals(UQ.C(8113))) ? VQ.C(63622) : VQ.C(63618));
                // The rules this player sent are skipped; the other player's are installed.
                if (senderSide != this.m_game.SharedState.Side)
                {
                    string itemData = Global.Helper.ConvertHexToString(action.Substring(VQ.C(63626)));
                    this.m_battle.G(itemData);
                }
                return;
            }
            // Suffix actions carry a side at a fixed offset. This branch reacts only when that
            // side is not this player's own, while the next two react only to this player's own
            // side. Each sets ActionServer.D and then calls Battle.G or Battle.H.
            if (action.EndsWith(UQ.C(7642)))
            {
                if (PO.HasRange(action, VQ.C(63630), VQ.C(63634)) && !action.Substring(VQ.C(63630), VQ.C(63634)).Equals(this.m_game.SharedState.Side.ToString()))
                {
                    this.m_game.ActionServer.D = VQ.C(63638) != 0;
                    this.m_battle.G(VQ.C(63642) != 0);
                }
                return;
            }
            if (action.EndsWith(UQ.C(265429)))
            {
                if (PO.HasRange(action, VQ.C(63646), VQ.C(63650)) && action.Substring(VQ.C(63646), VQ.C(63650)).Equals(this.m_game.SharedState.Side.ToString()))
                {
                    this.m_game.ActionServer.D = VQ.C(63654) != 0;
                    this.m_battle.G(VQ.C(63658) != 0);
                }
                return;
            }
            if (action.EndsWith(UQ.C(265436)) || action.EndsWith(UQ.C(266320)))
            {
                if (PO.HasRange(action, VQ.C(63662), VQ.C(63666)) && action.Substring(VQ.C(63662), VQ.C(63666)).Equals(this.m_game.SharedState.Side.ToString()))
                {
                    this.m_game.ActionServer.D = VQ.C(63670) != 0;
                    this.m_battle.H(VQ.C(63674) != 0);
                }
                return;
            }
        }

        /// <summary>
        /// Splits a received batch on ccd. A frame-marker part updates m_serverFrame, and is
        /// skipped if not numeric, so it stamps only the parts that follow it. A suffix part
        /// matching this player's side is handled at once. Every other part is queued under the
        /// current m_serverFrame; for example, a marker for frame 40 followed by two actions queues
        /// both under key 40.
        /// </summary>
        protected void ReceiveActions(string received)
        {
            string[] separator = new string[]
            {
                PO.ccd
            };
            string[] parts = received.Split(separator, (StringSplitOptions)VQ.C(63686));
            for (int i = VQ.C(63690); i < parts.Length; i += VQ.C(63718))
            {
                string part = parts[i];
                if (part.StartsWith(UQ.C(266341)) && part.Length > VQ.C(63694))
                {
                    string frameText = part.Substring(VQ.C(63698));
                    int frame;
                    if (int.TryParse(frameText, out frame))
                    {
                        this.m_serverFrame = frame;
                    }
                }
                else if (part.EndsWith(UQ.C(266352)))
                {
                    if (PO.HasRange(part, VQ.C(63702), VQ.C(63706)) && part.Substring(VQ.C(63702), VQ.C(63706)).Equals(this.m_game.SharedState.Side.ToString()))
                    {
                        this.m_game.ActionServer.D = VQ.C(63710) != 0;
                        this.m_battle.H(VQ.C(63714) != 0);
                    }
                }
                else
                {
                    if (!this.m_pendingActions.ContainsKey(this.m_serverFrame))
                    {
                        this.m_pendingActions.Add(this.m_serverFrame, new List<string>());
                    }
                    this.m_pendingActions[this.m_serverFrame].Add(part);
                }
            }
        }

        /// <summary>
        /// Advances the local frame and runs that frame's queued actions in arrival order, then
        /// removes the frame's list from the dictionary.
        /// </summary>
        public void ddb()
        {
            this.m_currentFrame += VQ.C(63722);
            if (this.m_pendingActions.ContainsKey(this.m_currentFrame))
            {
                List<string> frameActions = this.m_pendingActions[this.m_currentFrame];
                using (List<string>.Enumerator enumerator = frameActions.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string queuedAction = enumerator.Current;
                        this.ExecuteAction(queuedAction);
                    }
                }
                this.m_pendingActions.Remove(this.m_currentFrame);
            }
        }

        /// <summary>
        /// Per-update network step. Setup runs first so it goes out in this same flush; then
        /// incoming actions are polled and queued; then everything buffered this update is sent as
        /// one string and the buffer is cleared.
        /// </summary>
        public void C(XP deltaTime)
        {
            this.SendSetup();
            string received = this.m_game.ActionServer.daw();
            if (received.Length > VQ.C(63726))
            {
                this.ReceiveActions(received);
            }
            if (this.m_outgoingActions.Length > VQ.C(63730))
            {
                this.m_game.ActionServer.C(this.m_outgoingActions);
                this.m_outgoingActions = string.Empty;
            }
        }
    }
}
