/*
 * MonoBehaviour that draws the in-game GM panel with IMGUI. A top bar holds a collapse button and
 * one tab per page. The selected page then gets DrawGUINolimit in full-screen coordinates and
 * DrawGUI inside an area below the bar. The big, middle and small skins must all be assigned, or
 * nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Mellenex.Game
{
	public class GmPanel : MonoBehaviour
	{
		public static void ShowLine(Vector2 from, Vector2 to, Color color)
		{
		}

		private void Awake()
		{
			this.mGmPagesMap = new Dictionary<int, GmPageBase>();
			this.Init();
		}

		public void Init()
		{
			// Missing skins are only logged here; OnGUI then returns early on every frame until
			// they are set.
			if (this.mStyleBig == null || this.mStyleMiddle == null || this.mStyleSmall == null)
			{
				TEngine.Log.Error("GmPanel Init Error: mStyleBig == null || mStyleMiddle == null || mStyleSmall == null");
			}
			this.mGmPagesMap = new Dictionary<int, GmPageBase>
			{

				{
					0,
					new GmPage_Func(this)
				},

				{
					1,
					new GmPage_Attr(this)
				},

				{
					2,
					new GmPage_Console(this)
				}
			};
			foreach (GmPageBase gmPageBase in this.mGmPagesMap.Values)
			{
				gmPageBase.OnInit();
			}
			// mCurPageIndex defaults to 0, so the GM functions page is the selected tab when the
			// panel first shows.
			this.mShowPanel = true;
		}

		public void Dispose()
		{
			// Hides the panel and lets every page reset its state; the pages stay in the map.
			this.mShowPanel = false;
			foreach (KeyValuePair<int, GmPageBase> keyValuePair in this.mGmPagesMap)
			{
				keyValuePair.Value.OnClose();
			}
		}

		private void OnGUI()
		{
			if (this.mStyleBig == null || this.mStyleMiddle == null || this.mStyleSmall == null)
			{
				return;
			}
			if (this.mGmPagesMap == null)
			{
				return;
			}
			GUILayout.BeginArea(new Rect(this.mLeftMargin, this.mTopMargin, (float)Screen.width, 60f));
			GUILayout.BeginHorizontal(Array.Empty<GUILayoutOption>());
			GUIStyle guistyle = new GUIStyle(this.mStyleBig.button);
			guistyle.fixedWidth = 50f;
			if (GUILayout.Button(this.mShowPanel ? "V" : ">", guistyle, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				this.mShowPanel = !this.mShowPanel;
			}
			if (!this.mShowPanel)
			{
				GUILayout.EndHorizontal();
				GUILayout.EndArea();
				return;
			}
			foreach (KeyValuePair<int, GmPageBase> keyValuePair in this.mGmPagesMap)
			{
				string text = keyValuePair.Value.mPageName;
				if (this.mCurPageIndex == keyValuePair.Key)
				{
					text = "> <color=#dbd70a>" + text + "</color> <";
				}
				if (GUILayout.Button(text, this.mStyleBig.button, Array.Empty<GUILayoutOption>()))
				{
					// Clicking the selected tab again sets the index to -1, which hides all page
					// content. Picking another tab selects it and calls its OnPick.
					if (this.mCurPageIndex == keyValuePair.Key)
					{
						this.mCurPageIndex = -1;
					}
					else
					{
						this.mCurPageIndex = keyValuePair.Key;
						keyValuePair.Value.OnPick();
					}
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			if (this.mCurPageIndex != -1)
			{
				// Guards against the public index pointing at no page.
				if (!this.mGmPagesMap.ContainsKey(this.mCurPageIndex))
				{
					return;
				}
				// Called outside any area so the page can place controls anywhere on screen, such
				// as over entities.
				this.mGmPagesMap[this.mCurPageIndex].DrawGUINolimit();
				GUILayout.BeginArea(new Rect(this.mLeftMargin, this.mTopMargin + 60f, (float)Screen.width, (float)(Screen.height - 100)));
				this.mGmPagesMap[this.mCurPageIndex].DrawGUI();
				GUILayout.EndArea();
			}
		}

		public GUISkin mStyleBig;

		public GUISkin mStyleMiddle;

		public GUISkin mStyleSmall;

		public GUISkin mInputStyle;

		public bool mShowPanel;

		private Dictionary<int, GmPageBase> mGmPagesMap;

		public int mCurPageIndex;

		public float mLeftMargin = 20f;

		public float mTopMargin = 150f;
	}
}
