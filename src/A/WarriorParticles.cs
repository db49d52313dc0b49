/*
 * Keeps a battle's soul warriors as F entries and draws them each frame through one Unity
 * ParticleSystem, found by name in the scene. Add registers an entry and raises its side and type
 * counts. Update advances every entry and then writes one particle per entry. Attach moves an
 * entry from the drawn list into the attached map. Destroy takes it back out of that map, reports
 * it through battle.God and lowers the counts. Attach and Remove leave the counts unchanged.
 * Per-side speeds come from the level of the first timer of each level object, and UpdateSpeed
 * pushes them to the entries of that side.
 */
namespace A {
	/**
	 * Shows visual warriors as particles and keeps their counts
	 */
	public sealed partial class WarriorParticles {
		//References
		protected Battle battle;

		//Variables
		protected UnityEngine.ParticleSystem particles;
		protected System.Collections.Generic.List<F> warriors = new System.Collections.Generic.List<F>();
		/// <summary>
		/// Entries taken out of warriors by Attach, keyed by the V they belong to. Destroy expects
		/// its key to be in this map.
		/// </summary>
		protected System.Collections.Generic.Dictionary<V, F> attached = new System.Collections.Generic.Dictionary<V, F>(VQ.C(596));
		/// <summary>
		/// Filled in the constructor with two sides. GetSideCount uses the indexer, so a side that
		/// was never added throws KeyNotFoundException.
		/// </summary>
		protected System.Collections.Generic.Dictionary<ESide, int> sideCounts = new System.Collections.Generic.Dictionary<ESide, int>(VQ.C(600));
		/// <summary>
		/// Its keys decide which warrior types C(AL) accepts, and so which types Add will register.
		/// </summary>
		protected System.Collections.Generic.Dictionary<EWarrior, int> warriorCounts = new System.Collections.Generic.Dictionary<EWarrior, int>(VQ.C(604));
		/// <summary>
		/// Filled only by UpdateSpeed. Add reads it through the indexer, so each side must have had
		/// a successful UpdateSpeed before its first Add.
		/// </summary>
		protected System.Collections.Generic.Dictionary<ESide, XP> sideSpeeds = new System.Collections.Generic.Dictionary<ESide, XP>();

		/**
		 * Constructs a new WarriorParticles
		 * 
		 * @param	a	Battle
		 */
		public WarriorParticles(Battle a) {
			//References
			battle = a;
			//Variables
			UnityEngine.GameObject b = UnityEngine.GameObject.Find(StringPool.Get(3516));
			particles = b.GetComponent<UnityEngine.ParticleSystem>();
			b.transform.position = UnityEngine.Vector3.zero;
			// Called in the constructor so that sideSpeeds gets entries for both level objects
			// before the first Add, provided each one has a timer.
			UpdateSpeed((ELevelObj)VQ.C(608));
			UpdateSpeed((ELevelObj)VQ.C(612));
			//Table
			sideCounts.Add((ESide)VQ.C(616), VQ.C(620));
			sideCounts.Add((ESide)VQ.C(624), VQ.C(628));
			warriorCounts.Add((EWarrior)VQ.C(632), VQ.C(636));
			warriorCounts.Add((EWarrior)VQ.C(640), VQ.C(644));
			warriorCounts.Add((EWarrior)VQ.C(648), VQ.C(652));
			warriorCounts.Add((EWarrior)VQ.C(656), VQ.C(660));
			warriorCounts.Add((EWarrior)VQ.C(664), VQ.C(668));
			warriorCounts.Add((EWarrior)VQ.C(672), VQ.C(676));
		}

		public System.Collections.Generic.List<F> Warriors {
			get {
				return warriors;
			}
		}

		public int GetSideCount(ESide a) {
			return sideCounts[a];
		}

		public AQ GetWarriorPosition(EWarrior a) {
			foreach (F b in warriors) {
				// Returns the first match in list order. With no match it falls back to an AQ
				// built from the zero vector.
				if (b.Owner.WarriorType == a) {
					return (b.Position);
				}
			}
			return (AQ.C(UnityEngine.Vector3.zero));
		}

		public int GetWarriorCount(EWarrior a) {
			// One type is answered with a constant, without looking in the table.
			if ((int) a == VQ.C(396)) {
				return VQ.C(400);
			}
			return warriorCounts[a];
		}

		/**
		 * Destroys all visual warriors
		 */
		public void DestroyAll(LL a) {
			foreach (F b in warriors) {
				b.C(a);
			}
		}

		/**
		 * Removes visual warrior
		 */
		public void Remove(V a) {
			if (attached.ContainsKey(a)) {
				attached.Remove(a);
			}
			// Entries are matched by reference on Owner.Data through object casts, so any ==
			// overload on V is not used. Every matching entry is removed.
			warriors.RemoveAll(delegate (F a1) { return ((object) a1.Owner.Data) == ((object) a); });
		}

		public AL GetAttached(V a) {
			if (attached.ContainsKey(a)) {
				F b = attached[a];
				return (b.Owner);
			}
			return (null);
		}

		public bool Attach(V a) {
			if (attached.ContainsKey(a)) {
				return VQ.C(404) != 0;
			}
			foreach (F b in warriors) {
				// Only the first entry with ctc() true and the same data reference is attached.
				// The method returns right after warriors.Remove, so the foreach never steps past
				// the change to the list, which would throw.
				if (b.ctc() && ((object) b.Owner.Data) == ((object) a)) {
					b.C();
					attached.Add(a, b);
					warriors.Remove(b);
					return VQ.C(408) != 0;
				}
			}
			return VQ.C(412) != 0;
		}

		/**
		 * Updates counts for a removed visual warrior
		 */
		protected void UpdateCounts(F a) {
			// The type chooses which side entry to lower. A type outside the six cases leaves
			// sideCounts alone, but the warriorCounts indexer below throws for any type not in
			// that table.
			EWarrior i = a.Owner.WarriorType;
			switch (i) {
				case EWarrior.Mercenary:
				sideCounts[(ESide) VQ.C(416)] -= VQ.C(420);
				break;
				case EWarrior.Knight:
				sideCounts[(ESide) VQ.C(424)] -= VQ.C(428);
				break;
				case EWarrior.Paladin:
				sideCounts[(ESide) VQ.C(432)] -= VQ.C(436);
				break;
				case EWarrior.Goblin:
				sideCounts[(ESide) VQ.C(440)] -= VQ.C(444);
				break;
				case EWarrior.Orc:
				sideCounts[(ESide) VQ.C(448)] -= VQ.C(452);
				break;
				case EWarrior.Mutant:
				sideCounts[(ESide) VQ.C(456)] -= VQ.C(460);
				break;
			}
			warriorCounts[a.Owner.WarriorType] -= VQ.C(464);
		}

		/**
		 * Destroys visual warrior
		 */
		public void Destroy(V a) {
			//Get
			F b = attached[a];
			attached.Remove(a);
			//Fire event
			ESide c = FJ.cxf(b.Owner.WarriorType);
			b.Owner.ValueB = b.Owner.ValueA;
			bool d = battle.dee(c);
			battle.God.C(b.Owner.Data, b.Owner, d);
			//Remove
			if (b.Owner.Data != null) {
				battle.God.cwt(b.Owner.WarriorType);
			}
			UpdateCounts(b);
		}

		/**
		 * Checks whether the particle system is missing
		 */
		public bool IsDisabled() {
			return particles == null;
		}

		/**
		 * Updates visual warriors available of given type based on building level
		 */
		public void UpdateSpeed(ELevelObj a) {
			//Check
			if (battle.Game.World.Timers.C(a).Count == 0) {
				return;
			}
			//Get speed
			ESide c = FJ.cxc(a);
			int d = battle.Game.World.Timers.C(a).First.Value.Soul.Level;
			// The speed comes from MainBuildingLevelUpSpeedMult and the level shifted by a
			// constant, both passed through CQ.E. The result is then combined with the Chaos or
			// the Order soul multiplier, chosen by side.
			XP e = CQ.E(Global.Consts.Battle.Warriors.Souls.MainBuildingLevelUpSpeedMult, XP.D(d - VQ.C(468)));
			e = XP.C(e, (int) c != VQ.C(472) ? Global.Consts.Battle.Warriors.Souls.ChaosSoulSpeedMult : Global.Consts.Battle.Warriors.Souls.OrderSoulSpeedMult);
			sideSpeeds[c] = e;
			//Apply
			foreach (F f in warriors) {
				EWarrior g = f.Owner.WarriorType;
				ESide h = FJ.cxf(g);
				if (h == c) {
					// Only entries of the updated side get the new speed. Entries added later read
					// it from sideSpeeds in Add.
					f.E(e);
				}
			}
		}

		/**
		 * Adds new visual warrior
		 */
		/**
		 * Checks whether a warrior may be shown as a soul: it needs a home object to fly to, and
		 * its type must be one the count table holds (the three basic types of each side).
		 */
		public bool C(AL a) {
			return a.Data != null && warriorCounts.ContainsKey(a.WarriorType);
		}

		public F Add(AQ a, AL b, LL g) {
			//Check
			if (IsDisabled() || !C(b)) {
				// A missing particle system or a rejected warrior returns null and leaves every
				// count unchanged.
				return (null);
			}
			//Create
			F c = new F();
			AQ r = new AQ(a.cmu, a.cmv, a.cmw);
			ESide t = FJ.cxf(b.WarriorType);
			XP w = sideSpeeds[t];
			c.C(r, b, g, battle.ItemManager, w);
			//Add data
			EWarrior i = b.WarriorType;
			switch (i) {
				case EWarrior.Mercenary:
				sideCounts[(ESide) VQ.C(484)] += VQ.C(488);
				break;
				case EWarrior.Knight:
				sideCounts[(ESide) VQ.C(492)] += VQ.C(496);
				break;
				case EWarrior.Paladin:
				sideCounts[(ESide) VQ.C(500)] += VQ.C(504);
				break;
				case EWarrior.Goblin:
				sideCounts[(ESide) VQ.C(508)] += VQ.C(512);
				break;
				case EWarrior.Orc:
				sideCounts[(ESide) VQ.C(516)] += VQ.C(520);
				break;
				case EWarrior.Mutant:
				sideCounts[(ESide) VQ.C(524)] += VQ.C(528);
				break;
			}
			// Counts rise only after c.C has set up the entry.
			warriorCounts[b.WarriorType] += VQ.C(532);
			warriors.Add(c);
			return (c);
		}

		/**
		 * Updates visual warriors
		 */
		public void Update(XP a) {
			//Check
			if (IsDisabled()) {
				return;
			}
			//Update
			System.Collections.Generic.List<IL> b = new System.Collections.Generic.List<IL>();
			foreach (F g in warriors) {
				g.C(a, b);
			}
			// The IL items gathered by the entries are handled after the update loop, so their F
			// calls run only once every entry has updated.
			foreach (IL g in b) {
				g.F(VQ.C(536) != 0);
			}
			//Create
			XP p = XP.D(!battle.Game.World.Camera.IsGUIDimmed ? VQ.cte(544) : VQ.cte(540));
			UnityEngine.Color32 r = Global.Math.Dim(new UnityEngine.Color32((byte) VQ.C(548), (byte) VQ.C(552), (byte) VQ.C(556), (byte) VQ.C(560)), p);
			UnityEngine.Color32 s = Global.Math.Dim(new UnityEngine.Color32((byte) VQ.C(564), (byte) VQ.C(568), (byte) VQ.C(572), (byte) VQ.C(576)), p);
			// A new array is sized to warriors.Count each frame. SetParticles with that count
			// replaces the system's particles, so a removed entry's particle disappears.
			UnityEngine.ParticleSystem.Particle[] d = new UnityEngine.ParticleSystem.Particle[warriors.Count];
			int t = VQ.C(580);
			foreach (F i in warriors) {
				// The second and third AQ components swap places before C() converts the position.
				d[t].position = new AQ(i.Position.cmu, i.Position.cmw, i.Position.cmv).C();
				d[t].lifetime = VQ.cte(584);
				ESide c = FJ.cxf(i.Owner.WarriorType);
				// The warrior's side chooses between the two dimmed colours.
				d[t].color = (int) c != VQ.C(588) ? s : r;
				d[t].size = i.Size.dfh();
				t += VQ.C(592);
			}
			particles.SetParticles(d, warriors.Count);
		}
	}
}
