using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// The stack of open menu panels: showing a panel hides the one on top and pushes the new
	/// one; going back hides the top panel and shows the one under it again. While locked no
	/// panel is shown.
	/// </summary>
	public sealed class CG
	{
		private readonly List<BG> panels = new List<BG>();

		private bool locked;

		public BG CurrentPanel
		{
			get { return panels.Count > 0 ? panels[panels.Count - 1] : null; }
		}

		public int Count()
		{
			return panels.Count;
		}

		public void Show(BG panel)
		{
			if (locked || panel == null)
			{
				return;
			}
			BG current = CurrentPanel;
			if (current != null && current != panel)
			{
				current.Visible = false;
			}
			panels.Remove(panel);
			panels.Add(panel);
			panel.Visible = true;
		}

		/// <summary>
		/// Hides the top panel and takes it off the stack; the panel under it stays hidden.
		/// </summary>
		public void HideCurrent()
		{
			BG current = CurrentPanel;
			if (current == null)
			{
				return;
			}
			current.Visible = false;
			panels.RemoveAt(panels.Count - 1);
		}

		/// <summary>
		/// Hides the top panel and shows the one under it again.
		/// </summary>
		public void Back()
		{
			HideCurrent();
			if (!locked && CurrentPanel != null)
			{
				CurrentPanel.Visible = true;
			}
		}

		public void HideAll()
		{
			foreach (BG panel in panels)
			{
				panel.Visible = false;
			}
			panels.Clear();
		}

		public void CloseAll()
		{
			HideAll();
		}

		public void Lock()
		{
			locked = true;
		}

		public void C(BG panel)
		{
			Show(panel);
		}

		public void D()
		{
			CloseAll();
		}

		public void G()
		{
			Back();
		}

		// --- Used by the campaign map ---

		/// <summary>
		/// The number of panels on the stack that are still sliding (their show/hide progress is
		/// neither at its start nor at its end); the campaign map shows its buttons again only when
		/// this is 0.
		/// </summary>
		public int cve()
		{
			int moving = 0;
			foreach (BG panel in panels)
			{
				if (!panel.Visibility.dai() && !panel.Visibility.D())
				{
					moving++;
				}
			}
			return moving;
		}

		// --- Used by the shop and the shared panels: GuiController's names ---

		public void SetCurrentPanel(BG panel)
		{
			Show(panel);
		}

		public void CloseCurrentPanel()
		{
			Back();
		}

		/// <summary>
		/// The panels waiting under the one on top.
		/// </summary>
		public int GetQueuedPanelCount()
		{
			return panels.Count > 0 ? panels.Count - 1 : 0;
		}

		/// <summary>
		/// No panel open: the screen behind the panels.
		/// </summary>
		public void ShowDefaultPanel()
		{
			CloseAll();
		}
	}
}
