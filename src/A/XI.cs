/*
 * Runs the level objects and warriors of one battle world. It builds level objects from prefabs
 * and swaps their models by level, and it queues warriors as items inside a level object's two
 * holding queues. It turns spawn-queue items into live warriors and retires dying warriors and
 * destroyed level objects. Destruction, death and spawning are deferred: the Queue methods only
 * record the object, Update drains dying warriors and then pending spawns, and
 * DestroyQueuedLevelObjs drains destructions on its own. Per-type queued counts rise in
 * EnqueueItem and fall when a non-portal spawn takes an item; active counts rise in
 * OnWarriorSpawned and fall in OnWarriorRemoved.
 */
namespace A
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	public sealed class XI
	{
		protected Game game;
		
		/// <summary>
		/// Read once from game.SharedState in the constructor, so if SharedState later holds a
		/// different ItemManager, this instance keeps using the one it read.
		/// </summary>
		protected FJ itemManager;
		
		protected Battle battle;
		
		protected DC world;
		
		/// <summary>
		/// Filled by QueueWarriorDeath, which rejects duplicates. ProcessDyingWarriors handles and
		/// clears it on each Update.
		/// </summary>
		protected LinkedList<BC> dyingWarriors = new LinkedList<BC>();
		
		/// <summary>
		/// Filled by QueueSpawn with no duplicate check. A level object queued twice is processed
		/// twice, and each pass takes at most one item from its spawn queue.
		/// </summary>
		protected LinkedList<V> spawningLevelObjs = new LinkedList<V>();
		
		/// <summary>
		/// Duplicates are rejected on insert. Update never drains this list; only
		/// DestroyQueuedLevelObjs does.
		/// </summary>
		protected LinkedList<V> destroyedLevelObjs = new LinkedList<V>();
		
		/// <summary>
		/// Number of items per warrior type waiting in any level object's Prisoners or
		/// FreedPrisoners queue. The capacity comes from
		/// Global.Consts.Battle.Warriors.MaximumCounts, and the constructor fills every key.
		/// </summary>
		protected Dictionary<EWarrior, int> queuedWarriorCounts = new Dictionary<EWarrior, int>(Global.Consts.Battle.Warriors
			.MaximumCounts);
		
		/// <summary>
		/// Number of warriors per type counted as live. It is changed only through OnWarriorSpawned
		/// and OnWarriorRemoved.
		/// </summary>
		protected Dictionary<EWarrior, int> activeWarriorCounts = new Dictionary<EWarrior, int>(Global.Consts.Battle.Warriors
			.MaximumCounts);
		
		/// <summary>
		/// Holds entries only for Order and Chaos, which the constructor adds.
		/// </summary>
		protected Dictionary<ESide, XI.SideStats> sideStats = new Dictionary<ESide, XI.SideStats>((int)ESide.COUNT
			);
		public DC World
		{
			get
			{
				return world;
			}
		}
		
		public XI(Game game, Battle battle, DC world)
		{
			this.game = game;
			itemManager = game.SharedState.ItemManager;
			this.battle = battle;
			this.world = world;
			// Every EWarrior below COUNT gets a zero entry up front. The reads through the indexer
			// and the ++ and -- steps elsewhere would throw KeyNotFoundException for a type with
			// no key.
			for (int i = 0; i < (int)EWarrior.COUNT; i += 1)
			{
				queuedWarriorCounts[(EWarrior)i] = 0;
				activeWarriorCounts[(EWarrior)i] = 0;
			}
			// No entry is added for Neutral, so GetSideStats and AddDamage throw for that side.
			sideStats.Add(ESide.Order, new XI.SideStats());
			sideStats.Add(ESide.Chaos, new XI.SideStats());
		}
		
		/// <summary>
		/// The lookup uses the indexer, so any side other than Order or Chaos throws
		/// KeyNotFoundException.
		/// </summary>
		public XI.SideStats GetSideStats(ESide side)
		{
			return sideStats[side];
		}
		
		/// <summary>
		/// Builds the camera wrapper lazily on the first call and caches it in world.Camera; later
		/// calls return that instance. GameObject.Find runs only while world.Camera is null, and it
		/// gives null when no active object is named "FarWarriors".
		/// </summary>
		public PB GetSceneObjects()
		{
			if (world.Camera == null)
			{
				world.Camera = new PB();
				world.Camera.K = GameObject.Find("FarWarriors");
				HL controller = new HL();
				controller.set_E(world.Camera);
				controller.Game = game;
				world.Camera.Target = controller;
			}
			return world.Camera;
		}
		
		/// <summary>
		/// Picks a prefab from battle's per-side model arrays, using the object's LevelObj kind as
		/// the row and Soul.Level as the column. It then instantiates that prefab as the new K and
		/// copies the old K's local position, rotation and scale onto it. Example: an Order-side
		/// OrderLevelObj3 at Level 3 gives index 2, so the model is OrderLevelObj5 and the prefab
		/// is battle.m_prfbOrderLevelObjs[(int)OrderLevelObj5].
		/// </summary>
		public void UpdateLevelObjModel(V levelObj)
		{
			// Levels start at 1, so Level 1 maps to array index 0.
			int levelIndex = levelObj.Soul.Level - 1;
			// Only Levels 1 to 5 reach the tables; any other level returns without touching the
			// model.
			if (levelIndex >= 0 && levelIndex <= 4)
			{
				GameObject prefab = null;
				EOrderLevelObjModels orderModel;
				EChaosLevelObjModels chaosModel;
				GameObject oldModel;
				// Any side other than Order, Neutral included, uses the Chaos model tables.
				if (((W)levelObj).Side == ESide.Order)
				{
					// COUNT serves as a "no match" marker. LevelObj kinds without a case keep it,
					// and then no model is swapped.
					orderModel = EOrderLevelObjModels.COUNT;
					switch (levelObj.LevelObj)
					{
					case ELevelObj.ChaosRightLevelObj:
						orderModel = (new EOrderLevelObjModels[]
						{
							EOrderLevelObjModels.OrderLevelObj2,
							EOrderLevelObjModels.OrderLevelObj3,
							EOrderLevelObjModels.OrderLevelObj4,
							EOrderLevelObjModels.OrderLevelObj5,
							EOrderLevelObjModels.OrderLevelObj6,
							EOrderLevelObjModels.OrderLevelObj7
						})[levelIndex];
						break;
					case ELevelObj.ChaosLeftLevelObj:
						orderModel = (new EOrderLevelObjModels[]
						{
							EOrderLevelObjModels.OrderLevelObj3,
							EOrderLevelObjModels.OrderLevelObj4,
							EOrderLevelObjModels.OrderLevelObj5,
							EOrderLevelObjModels.OrderLevelObj6,
							EOrderLevelObjModels.OrderLevelObj7
						})[levelIndex];
						break;
					case ELevelObj.OrderLevelObj:
						orderModel = (new EOrderLevelObjModels[]
						{
							EOrderLevelObjModels.OrderLevelObj2,
							EOrderLevelObjModels.OrderLevelObj3,
							EOrderLevelObjModels.OrderLevelObj4,
							EOrderLevelObjModels.OrderLevelObj5,
							EOrderLevelObjModels.OrderLevelObj6
						})[levelIndex];
						break;
					case ELevelObj.OrderLevelObj2:
						orderModel = (new EOrderLevelObjModels[]
						{
							EOrderLevelObjModels.OrderLevelObj1,
							EOrderLevelObjModels.OrderLevelObj3,
							EOrderLevelObjModels.OrderLevelObj4,
							EOrderLevelObjModels.OrderLevelObj5,
							EOrderLevelObjModels.OrderLevelObj6,
							EOrderLevelObjModels.OrderLevelObj7
						})[levelIndex];
						break;
					case ELevelObj.OrderLevelObj3:
						orderModel = (new EOrderLevelObjModels[]
						{
							EOrderLevelObjModels.OrderLevelObj1,
							EOrderLevelObjModels.OrderLevelObj2,
							EOrderLevelObjModels.OrderLevelObj5,
							EOrderLevelObjModels.OrderLevelObj6,
							EOrderLevelObjModels.OrderLevelObj7
						})[levelIndex];
						break;
					}
					// Skips the array lookup when the switch matched no case.
					if (orderModel != EOrderLevelObjModels.COUNT)
					{
						prefab = battle.m_prfbOrderLevelObjs[(int)orderModel];
					}
				}
				else
				{
					chaosModel = EChaosLevelObjModels.COUNT;
					switch (levelObj.LevelObj)
					{
					case ELevelObj.ChaosRightLevelObj:
						chaosModel = (new EChaosLevelObjModels[]
						{
							EChaosLevelObjModels.ChaosLevelObj2,
							EChaosLevelObjModels.ChaosLevelObj3,
							EChaosLevelObjModels.ChaosLevelObj4,
							EChaosLevelObjModels.ChaosLevelObj5,
							EChaosLevelObjModels.ChaosLevelObj6,
							EChaosLevelObjModels.ChaosLevelObj7
						})[levelIndex];
						break;
					case ELevelObj.ChaosLeftLevelObj:
						chaosModel = (new EChaosLevelObjModels[]
						{
							EChaosLevelObjModels.ChaosLevelObj3,
							EChaosLevelObjModels.ChaosLevelObj4,
							EChaosLevelObjModels.ChaosLevelObj5,
							EChaosLevelObjModels.ChaosLevelObj6,
							EChaosLevelObjModels.ChaosLevelObj7
						})[levelIndex];
						break;
					case ELevelObj.OrderLevelObj:
						chaosModel = (new EChaosLevelObjModels[]
						{
							EChaosLevelObjModels.ChaosLevelObj2,
							EChaosLevelObjModels.ChaosLevelObj3,
							EChaosLevelObjModels.ChaosLevelObj4,
							EChaosLevelObjModels.ChaosLevelObj5,
							EChaosLevelObjModels.ChaosLevelObj6
						})[levelIndex];
						break;
					case ELevelObj.OrderLevelObj2:
						chaosModel = (new EChaosLevelObjModels[]
						{
							EChaosLevelObjModels.ChaosLevelObj1,
							EChaosLevelObjModels.ChaosLevelObj3,
							EChaosLevelObjModels.ChaosLevelObj4,
							EChaosLevelObjModels.ChaosLevelObj5,
							EChaosLevelObjModels.ChaosLevelObj6,
							EChaosLevelObjModels.ChaosLevelObj7
						})[levelIndex];
						break;
					case ELevelObj.OrderLevelObj3:
						chaosModel = (new EChaosLevelObjModels[]
						{
							EChaosLevelObjModels.ChaosLevelObj1,
							EChaosLevelObjModels.ChaosLevelObj2,
							EChaosLevelObjModels.ChaosLevelObj5,
							EChaosLevelObjModels.ChaosLevelObj6,
							EChaosLevelObjModels.ChaosLevelObj7
						})[levelIndex];
						break;
					}
					if (chaosModel != EChaosLevelObjModels.COUNT)
					{
						prefab = battle.m_prfbChaosLevelObjs[(int)chaosModel];
					}
				}
				// A null entry in the prefab array also leaves the current model in place.
				if (prefab != null)
				{
					// The old model is read only for its transform, so the new instance lands
					// where the old one stood.
					oldModel = ((W)levelObj).K;
					((W)levelObj).K = ((GameObject)UnityEngine.Object.Instantiate(prefab));
					((W)levelObj).K.transform.localPosition = oldModel.transform.localPosition;
					((W)levelObj).K.transform.localRotation = oldModel.transform.localRotation;
					((W)levelObj).K.transform.localScale = oldModel.transform.localScale;
					// Soul.G runs after K has been replaced, so it is called with the new model
					// already in place.
					levelObj.Soul.G(levelObj);
				}
			}
		}
		
		/// <summary>
		/// Returns null, and creates nothing, when the prefab has no LevelObjData component.
		/// Otherwise it spawns through world.Timers, places and rotates the object, resets its soul
		/// and sets up the model for the given level.
		/// </summary>
		public V CreateLevelObj(GameObject prefab, int level, AQ position, XP rotation)
		{
			V levelObj = null;
			LevelObjData data = prefab.GetComponent<LevelObjData>();
			if (data != null)
			{
				ELevelObj type = data.m_levelObj;
				levelObj = world.Timers.C(prefab);
				((L)levelObj).Position = position;
				levelObj.J = rotation;
				IL soul = levelObj.Soul;
				soul.E();
				soul.SpawnTimer.Value = OM.bwq;
				// The ELevelObj member with value zero starts in the Tower state; every other kind
				// starts as Post.
				soul.ObjState = type != 0 ? ELevelObjState.Post : ELevelObjState.Tower;
				// Level must be set before UpdateLevelObjModel on the next line, because the model
				// lookup reads Soul.Level.
				soul.Level = level;
				UpdateLevelObjModel(levelObj);
				soul.G(levelObj);
				((W)levelObj).M = ((W)levelObj).N;
			}
			return levelObj;
		}
		
		public void OnLevelObjChanged(V levelObj)
		{
			battle.G(levelObj);
		}
		
		/// <summary>
		/// LinkedList.Contains scans the whole list, so the duplicate check costs time in
		/// proportion to the number of queued destructions.
		/// </summary>
		public void QueueLevelObjDestruction(V levelObj)
		{
			if (!destroyedLevelObjs.Contains(levelObj))
			{
				destroyedLevelObjs.AddLast(levelObj);
			}
		}
		
		/// <summary>
		/// The LevelObjData is read from the live model K, not from a prefab. A replacement is
		/// built only when that component names m_prfbReplaceOnDestruction. The old object is then
		/// passed to battle.O and to world.Timers.F.
		/// </summary>
		protected void DestroyLevelObj(V levelObj)
		{
			IL soul = levelObj.Soul;
			soul.G();
			GameObject model = ((W)levelObj).K;
			LevelObjData data = model.GetComponent<LevelObjData>();
			GameObject replacementPrefab = data.m_prfbReplaceOnDestruction;
			if (replacementPrefab != null)
			{
				AQ position;
				V replacement;
				AQ oldPosition = ((L)levelObj).Position;
				// Keeps the old position's cmu and cmv parts and takes the third part from
				// Global.Consts.Battle.LevelObjs.PosZ.
				position = new AQ(oldPosition.cmu, ((L)levelObj).Position.cmv, Global.Consts.Battle.LevelObjs.PosZ);
				// The replacement always starts at level 2, so UpdateLevelObjModel picks index 1
				// of the model tables for it.
				replacement = CreateLevelObj(replacementPrefab, 2, position, levelObj.J);
				// CreateLevelObj gives null when the replacement prefab lacks LevelObjData; in
				// that case LevelObj is not copied.
				if (replacement != null)
				{
					replacement.LevelObj = levelObj.LevelObj;
				}
			}
			battle.O(levelObj);
			world.Timers.F(levelObj);
		}
		
		/// <summary>
		/// Spawns a new object from the prefab, copies position, J and LevelObj from the old one,
		/// resets the new soul, then marks the old object Replaced before handing it to
		/// world.Timers.F.
		/// </summary>
		public V ReplaceLevelObj(V oldLevelObj, GameObject prefab)
		{
			V levelObj = world.Timers.C(prefab);
			// The model lookup runs before LevelObj is copied from the old object below, so it
			// reads the new instance's own LevelObj and Soul.Level.
			UpdateLevelObjModel(levelObj);
			((L)levelObj).Position = ((L)oldLevelObj).Position;
			levelObj.J = oldLevelObj.J;
			levelObj.G = XP.D(270f);
			((W)levelObj).Tint = Color.white;
			levelObj.LevelObj = oldLevelObj.LevelObj;
			IL soul = levelObj.Soul;
			soul.E();
			soul.G(levelObj);
			// The old object is marked Replaced before it goes to world.Timers.F, so that call
			// already sees the new state.
			oldLevelObj.State = V.EState.Replaced;
			world.Timers.F(oldLevelObj);
			return levelObj;
		}
		
		/// <summary>
		/// Places a new object at a world position. For Neutral-side objects it sets J by
		/// FindRotationAroundZ from that position toward the ChaosCastle, but only when a
		/// ChaosCastle exists; otherwise J keeps the XP.D(-1f) value set just above.
		/// </summary>
		public V CreateLevelObjAt(Vector3 position, GameObject prefab)
		{
			V levelObj = world.Timers.C(prefab);
			UpdateLevelObjModel(levelObj);
			((L)levelObj).Position = AQ.C(position);
			levelObj.J = XP.D(-1f);
			if (((W)levelObj).Side == ESide.Neutral)
			{
				V castle = world.Timers.ctt(ELevelObj.ChaosCastle);
				if (castle != null)
				{
					levelObj.J = Global.Math.FindRotationAroundZ(AQ.C(position), ((L)castle).Position);
				}
			}
			levelObj.G = XP.D(-1f);
			((W)levelObj).Tint = Color.white;
			levelObj.Radius = XP.D(1f);
			IL soul = levelObj.Soul;
			soul.E();
			soul.G(levelObj);
			return levelObj;
		}
		
		/// <summary>
		/// Adds damage to the attacker side's running SideStats.Damage, finding the side from the
		/// warrior type with FJ.cxf. The damage is also converted by CQ.E into an int that goes to
		/// battle.G.
		/// </summary>
		public void AddDamage(EWarrior warrior, XP damage)
		{
			ESide side = FJ.cxf(warrior);
			XI.SideStats stats = GetSideStats(side);
			stats.Damage = XP.E(stats.Damage, damage);
			int points = CQ.E(damage);
			battle.G(points);
		}
		
		public void NotifyBattleGain(int amount)
		{
			battle.H(amount);
		}
		
		public void NotifyBattleLoss(int amount)
		{
			battle.I(amount);
		}
		
		/// <summary>
		/// Each queued object is destroyed, then the list is cleared. Nothing may be queued during
		/// the loop: adding to a LinkedList inside its foreach makes the enumerator throw
		/// InvalidOperationException.
		/// </summary>
		public void DestroyQueuedLevelObjs()
		{
			foreach (V levelObj in destroyedLevelObjs)
			{
				this.DestroyLevelObj(levelObj);
			}
			destroyedLevelObjs.Clear();
		}
		
		/// <summary>
		/// Sets clip speeds on the warrior's model from its stats. The attack factor comes from
		/// Info.AttackSpeedMult, and the move factor from Info.RunSpeed paired with itemManager.F
		/// for the type. Both use a fixed fallback when Info is null and are then combined with
		/// battle.DebugTimeMult. Every clip name used here must exist on the model: Unity's
		/// Animation indexer gives null for an unknown name, and the assignment then throws.
		/// </summary>
		public void UpdateWarriorAnimationSpeeds(BC warrior)
		{
			XP attackSpeed = warrior.Info == null ? XP.D(0.87061f) : warrior.Info.AttackSpeedMult;
			XP moveSpeed = warrior.Info == null ? XP.D(0.87061f) : XP.D(warrior.Info.RunSpeed, itemManager.F(warrior.WarriorType));
			attackSpeed = XP.C(attackSpeed, battle.DebugTimeMult);
			moveSpeed = XP.C(moveSpeed, battle.DebugTimeMult);
			// Types with no case below keep their current Walk2 and attack-clip speeds. The Kill2,
			// Start, IdleWait and Death lines after the switch still run for them.
			switch (warrior.WarriorType)
			{
			// Each case reads that type's Speed constant for Walk2 and its three per-clip duration
			// constants for Attack1, Attack2 and RareAttack1.
			case EWarrior.Goblin:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.Goblin, XP.D(1f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.Goblin, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.Goblin, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.
					Consts.Battle.Warriors.Weapons.RareAttackDuration.Goblin, attackSpeed)).dfh();
				break;
			case EWarrior.Orc:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.Orc, XP.D(1f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.Orc, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.Orc, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.RareAttackDuration.Orc, attackSpeed)).dfh();
				break;
			case EWarrior.Mutant:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.Mutant, XP.D(1f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.Mutant, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.Mutant, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.
					Consts.Battle.Warriors.Weapons.RareAttackDuration.Mutant, attackSpeed)).dfh();
				break;
			case EWarrior.Mercenary:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.Mercenary, XP.D(1f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.Mercenary, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.Mercenary, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.
					Consts.Battle.Warriors.Weapons.RareAttackDuration.Mercenary, attackSpeed)).dfh();
				break;
			case EWarrior.Knight:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.Knight, XP.D(1f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.Knight, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.Knight, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.
					Consts.Battle.Warriors.Weapons.RareAttackDuration.Knight, attackSpeed)).dfh();
				break;
			// Paladin and ChiefPaladin differ from the other cases only in the second constant
			// inside the Walk2 formula.
			case EWarrior.Paladin:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.Paladin, XP.D(1.68f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.Paladin, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.Paladin, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.
					Consts.Battle.Warriors.Weapons.RareAttackDuration.Paladin, attackSpeed)).dfh();
				break;
			case EWarrior.ChiefPaladin:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.ChiefPaladin, XP.D(1.68f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.ChiefPaladin, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.ChiefPaladin, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.
					Consts.Battle.Warriors.Weapons.RareAttackDuration.ChiefPaladin, attackSpeed)).dfh();
				break;
			case EWarrior.SuperMutant:
				((W)warrior).K.animation["Walk2"].speed = XP.C(XP.D(XP.D(Global.Consts.Battle.Warriors
					.Speed.SuperMutant, XP.D(1f)), warrior.G), moveSpeed).dfh();
				((W)warrior).K.animation["Attack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration1.SuperMutant, attackSpeed)).dfh();
				((W)warrior).K.animation["Attack2"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.Consts
					.Battle.Warriors.Weapons.NormalAttackDuration2.SuperMutant, attackSpeed)).dfh();
				((W)warrior).K.animation["RareAttack1"].normalizedSpeed = XP.D(XP.D(1f), XP.D(Global.
					Consts.Battle.Warriors.Weapons.RareAttackDuration.SuperMutant, attackSpeed)).dfh();
				break;
			}
			((W)warrior).K.animation["Kill2"].speed = ((W)warrior).K.animation["Walk2"].speed;
			((W)warrior).K.animation["Start"].speed = XP.C(XP.D(XP.D(1f), warrior.G), battle.DebugTimeMult).
				dfh();
			((W)warrior).K.animation["IdleWait"].speed = XP.C(XP.D(XP.D(1f), warrior.G), battle.DebugTimeMult
				).dfh();
			((W)warrior).K.animation["Death_Release"].speed = XP.C(XP.C(XP.D(XP.D(1f), warrior.G), battle.DebugTimeMult
				), Global.Consts.Battle.Warriors.DeathReleaseAnimationSpeed).dfh();
			((W)warrior).K.animation["Death_ReleaseLoop"].speed = XP.C(XP.C(XP.D(XP.D(1f), warrior.G), battle
				.DebugTimeMult), Global.Consts.Battle.Warriors.DeathReleaseAnimationSpeed).dfh();
		}
		
		/// <summary>
		/// Sets speed to zero on the same nine clips that UpdateWarriorAnimationSpeeds writes.
		/// Calling that method again is how the speeds are restored, for the types its switch
		/// lists.
		/// </summary>
		public void StopWarriorAnimations(BC warrior)
		{
			((W)warrior).K.animation["Walk2"].speed = 0f;
			((W)warrior).K.animation["Kill2"].speed = 0f;
			((W)warrior).K.animation["Attack1"].speed = 0f;
			((W)warrior).K.animation["Attack2"].speed = 0f;
			((W)warrior).K.animation["RareAttack1"].speed = 0f;
			((W)warrior).K.animation["Start"].speed = 0f;
			((W)warrior).K.animation["IdleWait"].speed = 0f;
			((W)warrior).K.animation["Death_Release"].speed = 0f;
			((W)warrior).K.animation["Death_ReleaseLoop"].speed = 0f;
		}
		
		public int GetQueuedWarriorCount(EWarrior type)
		{
			return queuedWarriorCounts[type];
		}
		
		/// <summary>
		/// Sums only three types per side: Mercenary, Knight and Paladin for Order; Goblin, Orc and
		/// Mutant for Chaos. Any other side returns 0.
		/// </summary>
		public int GetQueuedWarriorCount(ESide side)
		{
			int count = 0;
			if (side == ESide.Order)
			{
				count += queuedWarriorCounts[EWarrior.Mercenary];
				count += queuedWarriorCounts[EWarrior.Knight];
				count += queuedWarriorCounts[EWarrior.Paladin];
			}
			else if (side == ESide.Chaos)
			{
				count += queuedWarriorCounts[EWarrior.Goblin];
				count += queuedWarriorCounts[EWarrior.Orc];
				count += queuedWarriorCounts[EWarrior.Mutant];
			}
			return count;
		}
		
		/// <summary>
		/// Active counts weighted per type, with reversed weights on the two sides. Example: 4
		/// Mercenaries, 2 Knights and 1 Paladin give 4 + 4 + 3 = 11. Any side that is not Order is
		/// scored with the Chaos weights.
		/// </summary>
		public int GetWarriorStrength(ESide side)
		{
			int strength = 0;
			if (side == ESide.Order)
			{
				strength += GetActiveWarriorCount(EWarrior.Mercenary);
				strength += GetActiveWarriorCount(EWarrior.Knight) * 2;
				strength += GetActiveWarriorCount(EWarrior.Paladin) * 3;
			}
			else
			{
				strength += GetActiveWarriorCount(EWarrior.Goblin) * 3;
				strength += GetActiveWarriorCount(EWarrior.Orc) * 2;
				strength += GetActiveWarriorCount(EWarrior.Mutant) * 1;
			}
			return strength;
		}
		
		public int GetActiveWarriorCount(EWarrior type)
		{
			return activeWarriorCounts[type];
		}
		
		/// <summary>
		/// toSpawnQueue picks FreedPrisoners (true) or Prisoners (false) as the target queue.
		/// </summary>
		public AL EnqueueWarrior(V levelObj, EWarrior type, bool toSpawnQueue)
		{
			AL item = itemManager.C(type, levelObj);
			EnqueueItem(levelObj, item, toSpawnQueue);
			return item;
		}
		
		/// <summary>
		/// Always goes to Prisoners, with the item built at the given level.
		/// </summary>
		public AL EnqueueWarrior(V levelObj, EWarrior type, int level)
		{
			AL item = itemManager.C(type, levelObj, level);
			EnqueueItem(levelObj, item, false);
			return item;
		}
		
		/// <summary>
		/// Always goes to FreedPrisoners; flag is handed to the item factory together with the
		/// level.
		/// </summary>
		public AL EnqueueWarrior(V levelObj, EWarrior type, bool flag, int level)
		{
			AL item = itemManager.C(type, levelObj, level, flag);
			EnqueueItem(levelObj, item, true);
			return item;
		}
		
		/// <summary>
		/// Same item as the (type, level) overload, but the caller chooses the queue.
		/// </summary>
		public AL EnqueueLeveledWarrior(V levelObj, EWarrior type, int level, bool toSpawnQueue)
		{
			AL item = itemManager.C(type, levelObj, level);
			EnqueueItem(levelObj, item, toSpawnQueue);
			return item;
		}
		
		/// <summary>
		/// Rebuilds an item from a live warrior and puts it in Prisoners. It raises the queued
		/// count but leaves the active count alone.
		/// </summary>
		protected AL RequeueWarrior(V levelObj, BC warrior)
		{
			AL item = itemManager.C(warrior);
			EnqueueItem(levelObj, item, false);
			return item;
		}
		
		/// <summary>
		/// Puts the item straight into Prisoners without EnqueueItem, so queuedWarriorCounts is not
		/// raised here, unlike RequeueWarrior.
		/// </summary>
		public void ReturnWarrior(V levelObj, BC warrior)
		{
			AL item = itemManager.C(warrior);
			levelObj.Soul.Prisoners.C(item);
			battle.L(warrior);
		}
		
		/// <summary>
		/// Raises the active count on every call. The GUI text matching the warrior's tier is
		/// updated only for warriors of the local player's side.
		/// </summary>
		public void OnWarriorSpawned(EWarrior type)
		{
			activeWarriorCounts[type]++;
			ESide side = FJ.cxf(type);
			RD gui = battle.BattleGUI;
			// BattleGUI may be null; counting still happens without it.
			if (gui != null && side == game.SharedState.Side)
			{
				// Tiers are paired across sides: Mercenary with Goblin, Knight with Orc, Paladin
				// with Mutant. Other types update no text.
				switch (type)
				{
				case EWarrior.Mercenary:
				case EWarrior.Goblin:
					gui.FirstWarriorText.F();
					break;
				case EWarrior.Knight:
				case EWarrior.Orc:
					gui.SecondWarriorText.F();
					break;
				case EWarrior.Paladin:
				case EWarrior.Mutant:
					gui.ThirdWarriorText.F();
					break;
				}
			}
		}
		
		/// <summary>
		/// Has no lower bound, so each call must match an earlier OnWarriorSpawned for the same
		/// type, or the count drops below zero.
		/// </summary>
		public void OnWarriorRemoved(EWarrior type)
		{
			activeWarriorCounts[type]--;
		}
		
		/// <summary>
		/// Items in FreedPrisoners are the ones SpawnFromLevelObj turns into warriors. The queued
		/// count rises for either queue.
		/// </summary>
		public void EnqueueItem(V levelObj, AL item, bool toSpawnQueue)
		{
			if (toSpawnQueue)
			{
				levelObj.Soul.FreedPrisoners.C(item);
			}
			else
			{
				levelObj.Soul.Prisoners.C(item);
			}
			queuedWarriorCounts[item.WarriorType]++;
		}
		
		/// <summary>
		/// The castle is looked up through game.World, not through this instance's world field.
		/// Order uses OrderLevelObj and every other side uses ChaosRightLevelObj.
		/// </summary>
		public bool TrySummonWarrior(EWarrior type)
		{
			ESide side = FJ.cxf(type);
			ELevelObj castleType = side != ESide.Order ? ELevelObj.ChaosRightLevelObj : ELevelObj.OrderLevelObj;
			V castle = game.World.Timers.ctt(castleType);
			// The castle is used only while it exists, its value M is above zero and it is Built.
			if (castle != null && XP.H(((W)castle).M, XP.D(0)) && castle.Soul.ObjState == ELevelObjState.Built)
			{
				return SummonWarrior(castle, type);
			}
			return false;
		}
		
		/// <summary>
		/// Stops at the first summon that returns false. A count of zero or less summons nothing
		/// and returns true. Example: count 3 makes three SummonWarrior calls, counting down 3, 2,
		/// 1.
		/// </summary>
		public bool SummonWarriors(V levelObj, EWarrior type, int count)
		{
			while (count > 0)
			{
				bool summoned = SummonWarrior(levelObj, type);
				if (!summoned)
				{
					return false;
				}
				count--;
			}
			return true;
		}
		
		/// <summary>
		/// battle.dee(side) decides whether the item goes to the spawn queue. Both the queued and
		/// the active counts rise right away: one in EnqueueItem, the other in OnWarriorSpawned.
		/// </summary>
		public bool SummonWarrior(V levelObj, EWarrior type)
		{
			ESide side = FJ.cxf(type);
			bool toSpawnQueue = battle.dee(side);
			EnqueueWarrior(levelObj, type, toSpawnQueue);
			OnWarriorSpawned(type);
			return true;
		}
		
		public void QueueWarriorDeath(BC warrior)
		{
			if (!dyingWarriors.Contains(warrior))
			{
				dyingWarriors.AddLast(warrior);
			}
		}
		
		/// <summary>
		/// For each dying warrior not yet Dead or Released, it may count a kill, zeroes LifeValue
		/// and requeues the warrior into its home building. Every listed warrior, whatever its
		/// state, then has M zeroed and goes through Info.S, battle.M and world.Rules.E before the
		/// list is cleared.
		/// </summary>
		protected void ProcessDyingWarriors(XP deltaTime)
		{
			foreach (BC warrior in dyingWarriors)
			{
				LL logic = warrior.Info;
				if (logic.State != EWarriorState.Dead && logic.State != EWarriorState.Released)
				{
					ESide side = ((W)warrior).Side;
					bool toSpawnQueue = battle.dee(side);
					// The test reads LifeValue before the assignment after this block overwrites
					// it, so these steps must stay in this order.
					if (XP.H(logic.LifeValue, XP.D(0)))
					{
						battle.BattleStatistics.T += 1;
						// BattleStatistics.T goes up once per counted kill. MultiKill progress is
						// added on the second counted kill and on each one after it.
						if (battle.BattleStatistics.T >= 2)
						{
							Achievement achievement = battle.Game.SharedState.Achievements.C(EOrderAchievementType.MultiKill);
							achievement.Progress = achievement.Progress + 1;
						}
					}
					logic.LifeValue = XP.D(0f);
					// Warriors with no HomeBuilding are not requeued.
					if (logic.HomeBuilding != null)
					{
						// The item is built after LifeValue is set to zero but before M is zeroed
						// at the end of the loop. battle.dee(side) picks the home building's
						// queue.
						AL item = itemManager.C(warrior);
						EnqueueItem(logic.HomeBuilding, item, toSpawnQueue);
						battle.G(warrior);
					}
				}
				((W)warrior).M = XP.D(0f);
				warrior.Info.S();
				warrior.Info.S();
				battle.M(warrior);
				world.Rules.E(warrior);
			}
			dyingWarriors.Clear();
		}
		
		public void QueueSpawn(V levelObj)
		{
			spawningLevelObjs.AddLast(levelObj);
		}
		
		protected BC CreateWarrior(AL item, AQ position, AQ target)
		{
			BC warrior = world.Rules.ctx(item.WarriorType);
			((W)warrior).N = item.ValueA;
			((W)warrior).M = item.ValueB;
			((W)warrior).Radius = FJ.L(item.WarriorType);
			warrior.I = itemManager.G(item.WarriorType);
			warrior.WarriorType = item.WarriorType;
			UpdateWarriorAnimationSpeeds(warrior);
			((L)warrior).Position = position;
			LL logic = warrior.Info;
			logic.HomeBuilding = item.Data;
			logic.ExperienceNow = item.CountB;
			logic.ExperienceMax = item.CountC;
			logic.Level = item.CountA;
			logic.DamageMult = item.G;
			logic.HealthMult = item.H;
			logic.ScaleMult = item.F;
			logic.J = item.I;
			logic.L();
			logic.R();
			logic.E(target, XP.D(-1f));
			logic.LifeValue = item.ValueC;
			// Homeless follows HomeBuilding, which comes from item.Data.
			logic.Homeless = logic.HomeBuilding == null;
			// ChiefPaladin and SuperMutant never keep a home building, whatever the item carried.
			if (item.WarriorType == EWarrior.ChiefPaladin || item.WarriorType == EWarrior.SuperMutant)
			{
				logic.HomeBuilding = null;
				logic.Homeless = true;
				logic.L();
				warrior.set_L(true);
				warrior.set_P(true);
			}
			return warrior;
		}
		
		/// <summary>
		/// Turns at most one FreedPrisoners item into a warrior. An empty queue (null item) returns
		/// at once. While the side's castle is unavailable, the item goes back and waits.
		/// </summary>
		protected void SpawnFromLevelObj(V levelObj)
		{
			AL item = levelObj.Soul.FreedPrisoners.C();
			if (item == null)
			{
				return;
			}
			ESide side = FJ.cxf(item.WarriorType);
			// Order checks OrderLevelObj2, every other side checks OrderLevelObj3. These differ
			// from the castles used by TrySummonWarrior.
			ELevelObj castleType = side != ESide.Order ? ELevelObj.OrderLevelObj3 : ELevelObj.OrderLevelObj2;
			V castle = game.World.Timers.ctt(castleType);
			// Spawning waits while the faction's castle is missing, has M at or below zero, or is
			// not Built: the dequeued item goes back to the spawn queue, still counted.
			if (castle == null || XP.IsLessOrEqual(((W)castle).M, XP.D(0)) || castle.Soul.ObjState != ELevelObjState.Built)
			{
				levelObj.Soul.FreedPrisoners.C(item);
				return;
			}
			// The last argument is true when the item has no home building (item.Data is null).
			W waypoint = battle.G(((L)levelObj).Position, side, (V)null, item.Data == null);
			XP angle;
			XP sideAngle;
			AQ spawnPosition;
			BC warrior;
			LL logic;
			// Portal spawns do not lower queuedWarriorCounts; the other branch does.
			if (levelObj.LevelObj == ELevelObj.Portal)
			{
				// A network-random angle keyed "SpawningAngleChoice" places the warrior on a ring
				// around the portal. The ring's distance combines the portal's Radius with the
				// FJ.L value for the type, which CreateWarrior also stores as the warrior's
				// Radius.
				angle = XP.C(XP.C(Global.NetRandom.GetValue("SpawningAngleChoice"),
					CQ.cnb), XP.D(360f));
				sideAngle = XP.E(((W)levelObj).Radius, FJ.L(item.WarriorType));
				spawnPosition = AQ.U(((L)levelObj).Position, AQ.J(new AQ(CQ.G(angle), CQ.H(angle), XP.D(0)), sideAngle));
				warrior = CreateWarrior(item, spawnPosition, ((L)levelObj).Position);
				if (item.IsFlagged)
				{
					warrior.set_P(true);
				}
				logic = warrior.Info;
				logic.set_G(true);
				// Portal statistics and achievements are recorded only when the local player is on
				// Order.
				if (game.SharedState.Side == ESide.Order)
				{
					battle.BattleStatistics.R += 1;
					Achievement portalAchievement = battle.Game.SharedState.Achievements.C(EOrderAchievementType.PortalSpawn);
					portalAchievement.Progress = portalAchievement.Progress + 1;
					// PortalSpawn progress rises on every such spawn; MultiPortalSpawn rises from
					// the second one on.
					if (battle.BattleStatistics.R >= 2)
					{
						Achievement multiPortalAchievement = battle.Game.SharedState.Achievements.C(EOrderAchievementType.MultiPortalSpawn);
						multiPortalAchievement.Progress = multiPortalAchievement.Progress + 1;
					}
				}
				// A portal with M above zero that is Built becomes the warrior's target. Failing
				// that, the warrior goes to the waypoint; with no waypoint, logic.T is used.
				if (XP.H(((W)levelObj).M, XP.D(0)) && levelObj.Soul.ObjState == ELevelObjState.Built)
				{
					logic.I(levelObj);
					logic.U();
				}
				else if (waypoint != null)
				{
					logic.F(waypoint);
					logic.U();
					logic.P();
				}
				else
				{
					logic.T();
				}
			}
			else
			{
				// Lowered before queuedCount is read below, so the tutorial angle index is the
				// count left after this item. Example: with 3 Goblins queued, successive spawns
				// read indices 2, 1 and 0, and the angle tables need an entry for each such index.
				queuedWarriorCounts[item.WarriorType]--;
				// With no waypoint the item goes back into FreedPrisoners through EnqueueItem,
				// which raises the count again, so the net change is zero. It spawns only after
				// another QueueSpawn for this object.
				if (waypoint == null)
				{
					EnqueueItem(levelObj, item, true);
				}
				else
				{
					XP spawnAngle;
					// Tutorial and intro battles take angles from fixed per-side tables instead of
					// the network random draw, so where warriors appear follows the queue count.
					if (battle.G() || battle.HasBattleIntro)
					{
						int queuedCount = queuedWarriorCounts[item.WarriorType];
						spawnAngle = XP.C(side != ESide.Order ? Global.Consts.Tutorial.DefaultSpawningAnglesChaos[queuedCount]
							 : Global.Consts.Tutorial.DefaultSpawningAnglesOrder[queuedCount], CQ.cnd);
					}
					else
					{
						spawnAngle = XP.C(XP.C(Global.NetRandom.GetValue("SpawningAngleChoice"),
							CQ.cnb), XP.D(360f));
					}
					AQ direction = new AQ(CQ.G(spawnAngle), CQ.H(spawnAngle), XP.D(0));
					XP offsetAngle = XP.E(((W)levelObj).Radius, FJ.L(item.WarriorType));
					AQ position = AQ.U(((L)levelObj).Position, AQ.J(direction, offsetAngle));
					BC spawned = CreateWarrior(item, position, ((L)waypoint).Position);
					LL spawnedLogic = spawned.Info;
					((W)spawned).M = CQ.D(XP.E(((W)spawned).M, XP.C(((W)spawned).N, Global.Consts.Battle.
						Warriors.HealOnSpawn)), ((W)spawned).N);
					// set_G(true) runs only when M equals N after the spawn adjustment of M just
					// above.
					if (XP.IsEqual(((W)spawned).M, ((W)spawned).N))
					{
						spawnedLogic.set_G(true);
					}
					spawnedLogic.F(waypoint);
					spawnedLogic.U();
					spawnedLogic.P();
					// If the home object has M at or below zero or is not Built, the new warrior
					// is homeless. If it had a home building, it also leaves the active count.
					if (XP.IsLessOrEqual(((W)levelObj).M, XP.D(0)) || levelObj.Soul.ObjState != ELevelObjState.Built)
					{
						spawnedLogic.Homeless = true;
						if (spawnedLogic.HomeBuilding != null)
						{
							spawnedLogic.HomeBuilding = null;
							OnWarriorRemoved(spawned.WarriorType);
						}
					}
					// SpawnedHealth adds the warrior's M after the spawn adjustment. For a Neutral
					// warrior, GetSideStats throws.
					XI.SideStats stats = GetSideStats(((W)spawned).Side);
					stats.SpawnedHealth = XP.E(stats.SpawnedHealth, ((W)spawned).M);
				}
			}
		}
		
		/// <summary>
		/// Runs one spawn attempt per queued entry, so a level object holding N items needs N
		/// QueueSpawn calls. BattleGUI is dereferenced without a null check on this path.
		/// </summary>
		protected void ProcessSpawns()
		{
			foreach (V levelObj in spawningLevelObjs)
			{
				this.SpawnFromLevelObj(levelObj);
				battle.BattleGUI.Marketplace.cxz();
			}
			spawningLevelObjs.Clear();
		}
		
		/// <summary>
		/// Creates a warrior at once, bypassing both queues and leaving queued and active counts
		/// unchanged. The item is built against the side's castle. With no waypoint, the warrior
		/// gets a zero-vector target and idles through T and P.
		/// </summary>
		public BC SpawnWarrior(EWarrior type, AQ position)
		{
			ESide side = FJ.cxf(type);
			V castle = side != ESide.Order ? game.World.Timers.ctt(ELevelObj.ChaosCastle) : game.World.Timers.ctt
				(ELevelObj.OrderCastle);
			AL item = itemManager.C(type, castle);
			W waypoint = battle.G(position, side, (V)null, item.Data == null);
			BC warrior = null;
			if (waypoint != null)
			{
				warrior = CreateWarrior(item, position, ((L)waypoint).Position);
				LL logic = warrior.Info;
				logic.F(waypoint);
				logic.U();
				logic.P();
			}
			else
			{
				warrior = CreateWarrior(item, position, AQ.C(Vector3.zero));
				LL idleLogic = warrior.Info;
				idleLogic.T();
				idleLogic.P();
			}
			return warrior;
		}
		
		/// <summary>
		/// Dying warriors are processed before spawns, so an item requeued into a FreedPrisoners
		/// queue can spawn in this same call if its level object is pending in spawningLevelObjs.
		/// </summary>
		public void Update(XP deltaTime)
		{
			ProcessDyingWarriors(deltaTime);
			ProcessSpawns();
		}
		// Letter names of the members above (accessor style of A/OD.cs).
		public BC C(EWarrior type, AQ position) { return SpawnWarrior(type, position); }
		public AL C(V levelObj, EWarrior type, bool toSpawnQueue) { return EnqueueWarrior(levelObj, type, toSpawnQueue); }
		public void C(V levelObj, AL item, bool toSpawnQueue) { EnqueueItem(levelObj, item, toSpawnQueue); }
		public void C(BC warrior) { UpdateWarriorAnimationSpeeds(warrior); }
		public void E(BC warrior) { QueueWarriorDeath(warrior); }
		public void D(V levelObj) { OnLevelObjChanged(levelObj); }
		public void E(V levelObj) { QueueLevelObjDestruction(levelObj); }
		public void G(V levelObj) { QueueSpawn(levelObj); }
		public void C(int amount) { NotifyBattleGain(amount); }
		public void C(EWarrior warrior, XP damage) { AddDamage(warrior, damage); }
		public XI.SideStats C(ESide side) { return GetSideStats(side); }
		public int C(EWarrior type) { return GetActiveWarriorCount(type); }
		public int D(EWarrior type) { return GetQueuedWarriorCount(type); }
		public int D(ESide side) { return GetQueuedWarriorCount(side); }
		public void cwt(EWarrior type) { OnWarriorSpawned(type); }
		public void cwv(EWarrior type) { OnWarriorRemoved(type); }
		public void cwx(V levelObj, BC warrior) { ReturnWarrior(levelObj, warrior); }
		public void cws() { DestroyQueuedLevelObjs(); }
		// The tutorial's names, by the same pairs as SummonWarrior (queue, then
		// count) and AutoSpawn (spawn, then count): CreateNewWarrior = EnqueueLeveledWarrior /
		// SpawnWarrior, CreateWarriorLight = OnWarriorSpawned.
		public AL CreateNewWarrior(V levelObj, EWarrior type, int level, bool toSpawnQueue) { return EnqueueLeveledWarrior(levelObj, type, level, toSpawnQueue); }
		public BC CreateNewWarrior(EWarrior type, AQ position) { return SpawnWarrior(type, position); }
		public void CreateWarriorLight(EWarrior type) { OnWarriorSpawned(type); }
		public void CreateWarriorLight(BC warrior) { OnWarriorSpawned(warrior.WarriorType); }
		
		/// <summary>
		/// Per-side running totals. Damage starts from XP.D(1f) and SpawnedHealth from XP.D(0f).
		/// </summary>
		public sealed class SideStats
		{
			public XP Damage = XP.D(1f);
			
			public XP SpawnedHealth = XP.D(0f);
			
			/// <summary>
			/// C and D read and write the Damage and SpawnedHealth fields themselves, so the two
			/// names share one store.
			/// </summary>
			public XP C { get { return Damage; } set { Damage = value; } }
			
			public XP D { get { return SpawnedHealth; } set { SpawnedHealth = value; } }
		}
		
		// Battle's names: C(V) after a level-up = UpdateLevelObjModel, D(BC) when
		// pausing = StopWarriorAnimations, the level set-up's C(prefab, level, position, rotation)
		// = CreateLevelObj, building on a slot C(V, prefab) = ReplaceLevelObj, C(Vector3, prefab)
		// = CreateLevelObjAt.
		public void C(V levelObj) { UpdateLevelObjModel(levelObj); }
		public void D(BC warrior) { StopWarriorAnimations(warrior); }
		/// <summary>
		/// The per-frame entry point under its letter name; it runs the same two steps as Update.
		/// </summary>
		public void D(XP deltaTime) { Update(deltaTime); }
		public V C(GameObject prefab, int level, AQ position, XP rotation) { return CreateLevelObj(prefab, level, position, rotation); }
		public V C(V oldLevelObj, GameObject prefab) { return ReplaceLevelObj(oldLevelObj, prefab); }
		public V C(Vector3 position, GameObject prefab) { return CreateLevelObjAt(position, prefab); }
	}
}
