/*
 * Two battle helpers share this file. SK picks a log path once in the constructor so that no
 * existing log is overwritten, writes lines to that log, and reads per-side totals of warrior,
 * prisoner and building health and counts. UK decides whether a building or warrior may be
 * targeted, keeps per-side lists of picked units and an on-screen marker per marked target, and
 * animates those markers each frame. File writes are skipped on the Metro and WebPlayer platforms.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace A
{
	public sealed class SK
	{
		private readonly string logPath;

		private readonly Battle battle;

		public SK(Battle battle, string name)
		{
			// Android builds outside the editor use a fixed directory; every other platform logs
			// under Application.persistentDataPath.
			logPath = (Platform.IsUnityAndroid && !Platform.IsUnityEditor) ? UQ.C(33869) : (Application.persistentDataPath + UQ.C(33906));
			if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
			{
				Directory.CreateDirectory(logPath);
				logPath += name;
				int index = VQ.C(46404);
				logPath = logPath + string.Empty + index;
				// The numeric suffix is bumped until no file with the log extension exists. The
				// old suffix is cut by its digit count before the new one is appended, so going
				// from 9 to 10 strips one character and adds two. The extension is added only
				// after the loop.
				while (File.Exists(logPath + UQ.C(33921)))
				{
					logPath = logPath.Remove(logPath.Length - index.ToString().Length);
					index += VQ.C(46408);
					logPath = logPath + string.Empty + index;
				}
				logPath += UQ.C(33921);
			}
			this.battle = battle;
		}

		/// <summary>
		/// Sums as whole numbers the Health of every warrior the rules list for the side, plus
		/// ValueB of each prisoner entry in the building looked up for that side.
		/// </summary>
		public XP C(ESide side)
		{
			int total = VQ.C(46340);
			foreach (BC warrior in battle.Game.World.Rules.C(side))
			{
				total += XP.C(((W)warrior).Health);
			}
			// One ELevelObj kind is looked up for the side matching the configured value, and
			// another kind for any other side. A missing building adds nothing.
			V building = battle.Game.World.Timers.ctt((ELevelObj)((int)side != VQ.C(46344) ? VQ.C(46352) : VQ.C(46348)));
			if (building != null)
			{
				foreach (AL entry in building.Soul.Prisoners.Warriors)
				{
					total += XP.C(entry.ValueB);
				}
			}
			return XP.D(total);
		}

		/// <summary>
		/// Counts the side's warriors whose Health passes the XP.H test and the prisoner entries
		/// whose ValueA passes it, using the same building choice as C(side).
		/// </summary>
		public int cyv(ESide side)
		{
			int count = VQ.C(46356);
			foreach (BC warrior in battle.Game.World.Rules.C(side))
			{
				if (XP.H(((W)warrior).Health, XP.D(VQ.C(46360))))
				{
					count += VQ.C(46364);
				}
			}
			V building = battle.Game.World.Timers.ctt((ELevelObj)((int)side != VQ.C(46368) ? VQ.C(46376) : VQ.C(46372)));
			if (building != null)
			{
				foreach (AL entry in building.Soul.Prisoners.Warriors)
				{
					if (XP.H(entry.ValueA, XP.D(VQ.C(46380))))
					{
						count += VQ.C(46384);
					}
				}
			}
			return count;
		}

		public XP D(ESide side)
		{
			int total = VQ.C(46388);
			foreach (V building in battle.Game.World.Timers.C(side))
			{
				if (((W)building).get_L() != 0)
				{
					total += XP.C(((W)building).Health);
				}
			}
			return XP.D(total);
		}

		/// <summary>
		/// Counts the buildings of one configured kind that belong to the side, and returns the
		/// side's building count minus that number.
		/// </summary>
		public int cyw(ESide side)
		{
			int count = VQ.C(46392);
			foreach (V building in battle.Game.World.Timers.C((ELevelObj)VQ.C(46396)))
			{
				if (((W)building).get_L() == side)
				{
					count += VQ.C(46400);
				}
			}
			return battle.Game.World.Timers.C(side).Count - count;
		}

		public void C()
		{
			if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
			{
				StreamWriter streamWriter = File.CreateText(logPath);
				streamWriter.WriteLine(UQ.C(33521));
				streamWriter.Close();
			}
		}

		public void C(IEnumerable<string> lines)
		{
			if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
			{
				// The old text is read before File.CreateText, which empties the file. Each call
				// rewrites the whole log, with every new line appended and followed by the
				// separator.
				string text = (!File.Exists(logPath)) ? string.Empty : ReadLog();
				StreamWriter streamWriter = File.CreateText(logPath);
				foreach (string line in lines)
				{
					text = text + line + UQ.C(8211);
				}
				streamWriter.WriteLine(text);
				streamWriter.Close();
			}
		}

		private string ReadLog()
		{
			if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
			{
				string text = string.Empty;
				StreamReader streamReader = File.OpenText(logPath);
				text += streamReader.ReadToEnd();
				streamReader.Close();
				return text;
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// C(Battle) must be called before the selection checks or marker updates, which read the
	/// stored battle.
	/// </summary>
	public sealed class UK
	{
		protected Battle battle;

		/// <summary>
		/// Holds one TK per marked target. Each target's ListNode points at its entry, so removal
		/// needs no search and a second mark is ignored.
		/// </summary>
		protected LinkedList<UK.TK> markers = new LinkedList<UK.TK>();

		public LinkedList<W> blw = new LinkedList<W>();

		public LinkedList<W> blx = new LinkedList<W>();

		public void C(Battle battle)
		{
			this.battle = battle;
		}

		/// <summary>The tutorial's name for the target markers placed so far.</summary>
		public LinkedList<UK.TK> Targets
		{
			get { return markers; }
		}

		public int C(ESide side)
		{
			LinkedList<W> selected = ((int)side != VQ.C(46412) ? blx : blw);
			return selected.Count;
		}

		public bool cyy(ESide side)
		{
			return C(side) > VQ.C(46416);
		}

		public bool C(W target)
		{
			foreach (UK.TK marker in markers)
			{
				if (marker.get_C() == target)
				{
					return VQ.C(46420) != 0;
				}
			}
			return VQ.C(46424) != 0;
		}

		/// <summary>
		/// Building check, in order: targeting must be on, and the building must have a Soul, a
		/// non-zero get_L(), one of two Soul states and be destructable. The building-position and
		/// orc-only settings decide the last steps.
		/// </summary>
		public bool C(V target)
		{
			if (!battle.TargetingEnabled)
			{
				return VQ.C(46428) != 0;
			}

			if (target == null)
			{
				return VQ.C(46432) != 0;
			}

			if (target.Soul == null)
			{
				return VQ.C(46436) != 0;
			}

			if (((W)target).get_L() == 0)
			{
				return VQ.C(46440) != 0;
			}

			if ((int)target.Soul.get_E() != VQ.C(46444) && (int)target.Soul.get_E() != VQ.C(46448))
			{
				return VQ.C(46452) != 0;
			}

			if (!target.Destructable)
			{
				return VQ.C(46456) != 0;
			}

			if (AQ.C(battle.SelectingThisBuildingPos, AQ.C(Vector3.zero)) && AQ.C(((L)target).get_L(), battle.SelectingThisBuildingPos))
			{
				return VQ.C(46460) != 0;
			}

			if (battle.SelectingOnlyOrcsEnabled)
			{
				return VQ.C(46464) != 0;
			}

			return VQ.C(46468) != 0;
		}

		/// <summary>
		/// Warrior check, in order: targeting on, non-null, Health above the configured floor,
		/// InPool on, and one of two states. The building-position, orc-only and warrior-position
		/// settings decide the last steps.
		/// </summary>
		public bool C(BC target)
		{
			if (!battle.TargetingEnabled)
			{
				return VQ.C(46472) != 0;
			}

			if (target == null)
			{
				return VQ.C(46476) != 0;
			}

			if (XP.IsLessOrEqual(((W)target).Health, XP.D(VQ.cte(46480))))
			{
				return VQ.C(46484) != 0;
			}

			if (!target.InPool)
			{
				return VQ.C(46488) != 0;
			}

			if ((int)target.Info.State != VQ.C(46492) && (int)target.Info.State != VQ.C(46496))
			{
				return VQ.C(46500) != 0;
			}

			if (AQ.C(battle.SelectingThisBuildingPos, AQ.C(Vector3.zero)))
			{
				return VQ.C(46504) != 0;
			}

			if (battle.SelectingOnlyOrcsEnabled && (int)((W)target).get_L() != VQ.C(46508))
			{
				return VQ.C(46512) != 0;
			}

			if (AQ.C(battle.SelectingThisWarriorPos, AQ.C(Vector3.zero)) && XP.H(AQ.T(((L)target).get_L(), battle.SelectingThisWarriorPos).G(), XP.D(VQ.C(46516))))
			{
				return VQ.C(46520) != 0;
			}
			return VQ.C(46524) != 0;
		}

		public bool D(W target)
		{
			// Any target that is not a V goes to the warrior check. A target that is not a BC
			// becomes null there and takes the null branch.
			return (!(target is V)) ? C(target as BC) : C(target as V);
		}

		public void C(W target, bool selected)
		{
			if (selected)
			{
				// A target that already has a ListNode is skipped, so marking it twice adds no
				// second marker or sound.
				if (target.ListNode == null)
				{
					UK.TK marker = new UK.TK();
					marker.set_C(target);
					marker.set_D(battle.Game.World.Projectiles.C(battle.m_prfbTargetBuilding));
					((L)marker.get_D()).set_L(new AQ(((L)target).get_L().cmu, ((L)target).get_L().cmv, Global.Consts.Battle.OtherObjects.TargetingMarker.PosZ));
					marker.get_D().G = XP.C(target.Radius, Global.Consts.Battle.OtherObjects.TargetingMarker.Scale);
					target.ListNode = markers.AddLast(marker);
					battle.Game.SoundPlayer.PlayOneShot(battle.m_sndSelected);
				}
			}
			else if (target.ListNode != null)
			{
				UK.TK marker = target.ListNode.Value;
				// The marker object is passed back through Projectiles.C before the list entry and
				// the target's node are cleared.
				battle.Game.World.Projectiles.C(marker.get_D());
				markers.Remove(target.ListNode);
				target.ListNode = (LinkedListNode<UK.TK>)null;
			}
		}

		public void C(W target, ESide side, bool selected)
		{
			// target.Copy holds the target's node in the side list. A new entry is added only when
			// D(target) allows the target.
			LinkedList<W> list = ((int)side != VQ.C(46528) ? blx : blw);
			bool isListed = target.Copy != null;
			if (isListed && !selected)
			{
				list.Remove(target.Copy);
				target.Copy = (LinkedListNode<W>)null;
			}
			else if (!isListed)
			{
				if (selected)
				{
					bool canSelect = D(target);
					if (canSelect)
					{
						target.Copy = list.AddLast(target);
					}
				}
			}
		}

		public void C(XP deltaTime)
		{
			XP brightness = XP.D((!battle.Game.World.Camera.IsGUIDimmed) ? VQ.cte(46536) : VQ.cte(46532));
			Color color = new Color(brightness.dfh(), brightness.dfh(), brightness.dfh());
			foreach (UK.TK marker in markers)
			{
				marker.get_Timer().dal(deltaTime, Global.Consts.Battle.OtherObjects.TargetingMarker.SizeAnimationDuration);
				// pulse is a size factor built from the timer value and SizeAnimationScale. The
				// marker then follows its target's ground position, scales by radius and pulse,
				// and turns by deltaTime times RotationSpeed.
				XP pulse = XP.E(XP.D(VQ.cte(46540)), XP.C(CQ.G(XP.C(XP.C(marker.get_Timer().Value, CQ.cnb), XP.D(VQ.C(46544)))), Global.Consts.Battle.OtherObjects.TargetingMarker.SizeAnimationScale));
				((L)marker.get_D()).set_L(new AQ(((L)marker.get_C()).get_L().cmu, ((L)marker.get_C()).get_L().cmv, Global.Consts.Battle.OtherObjects.TargetingMarker.PosZ));
				marker.get_D().G = XP.C(XP.C(marker.get_C().Radius, Global.Consts.Battle.OtherObjects.TargetingMarker.Scale), pulse);
				W markerObject = marker.get_D();
				markerObject.J = XP.E(markerObject.J, XP.C(deltaTime, Global.Consts.Battle.OtherObjects.TargetingMarker.RotationSpeed));
				marker.get_D().set_L(color);
			}
		}

		public sealed class TK
		{
			protected W target;

			protected W marker;

			protected OM timer = new OM();

			[global::System.Runtime.CompilerServices.SpecialName]
			public W get_C()
			{
				return target;
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public void set_C(W value)
			{
				target = value;
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public W get_D()
			{
				return marker;
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public void set_D(W value)
			{
				marker = value;
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public OM get_Timer()
			{
				return timer;
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public void set_Timer(OM value)
			{
				timer = value;
			}
		}
	}
}
