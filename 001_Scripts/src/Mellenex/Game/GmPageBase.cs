/*
 * Base class for GM panel pages. Each page keeps its owning panel for the shared GUI skins, and
 * the panel calls its init, pick, close and two draw hooks.
 */
using UnityEngine;

namespace Mellenex.Game
{
	public abstract class GmPageBase
	{
		public virtual string mPageName
		{
			get
			{
				return "";
			}
		}

		public GmPageBase(GmPanel gmPanel)
		{
			this.mPanel = gmPanel;
		}

		public abstract void OnInit();

		public abstract void OnPick();

		public abstract void OnClose();

		public abstract void DrawGUI();

		public abstract void DrawGUINolimit();

		protected GmPanel mPanel;
	}
}
