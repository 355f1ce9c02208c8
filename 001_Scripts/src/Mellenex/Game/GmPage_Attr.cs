/*
 * Debug page for inspecting and editing a unit's attributes. While picking is on, DrawGUINolimit
 * puts a button over each living entity, and clicking one makes that entity the picked one.
 * DrawGUI lists the picked entity's attributes on the left, where clicking an attribute stores its
 * name. On the right, it adds or subtracts the typed amount through ApiAttr.ModAttr. The pick
 * defaults to the local player when the tab is chosen, and is cleared once the entity dies or has
 * no ID.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Mellenex.Game
{
	public class GmPage_Attr : GmPageBase
	{
		public override string mPageName
		{
			get
			{
				return "单位属性";
			}
		}

		public GmPage_Attr(GmPanel gmPanel) : base(gmPanel)
		{
		}

		public override void OnInit()
		{
		}

		/// <summary>
		/// Fills in the local player only when nothing is picked yet, so re-opening the tab keeps
		/// an earlier pick.
		/// </summary>
		public override void OnPick()
		{
			if (this.mPickedEntity == null)
			{
				this.mPickedEntity = DataManager.mLocalPlayer;
			}
		}

		public override void OnClose()
		{
			this.mPicking = false;
		}

		public override void DrawGUI()
		{
			GUILayout.BeginHorizontal(Array.Empty<GUILayoutOption>());
			GUILayout.BeginArea(new Rect(0f, 0f, 220f, (float)Screen.height));
			this.ShowAttrList();
			GUILayout.EndArea();
			GUILayout.BeginArea(new Rect(250f, 0f, 300f, (float)Screen.height));
			GUILayout.BeginVertical(Array.Empty<GUILayoutOption>());
			if (GUILayout.Button("Picker", this.mPanel.mStyleMiddle.button, Array.Empty<GUILayoutOption>()))
			{
				this.mPicking = !this.mPicking;
			}
			GUILayout.Label("当前选中属性-[" + this.mPickedAttrName + "]", Array.Empty<GUILayoutOption>());
			// TryParse writes 0 when the text is not a number, so typing invalid text resets the
			// amount to 0.
			float.TryParse(GUILayout.TextField(this.mModAttrInput.ToString(), this.mPanel.mStyleBig.textField, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(true)
			}), out this.mModAttrInput);
			GUILayout.BeginHorizontal(Array.Empty<GUILayoutOption>());
			GUIStyle guistyle = new GUIStyle(this.mPanel.mStyleBig.button);
			guistyle.fixedWidth = 0f;
			// Both buttons need a picked entity and a non-empty attribute name, and the name is
			// turned into an id through EGameAttrId._map. For example, an amount of 5 adds 5 with
			// + and adds -5 with -.
			if (GUILayout.Button("+", guistyle, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(true)
			}) && this.mPickedEntity != null && this.mPickedAttrName != null && !this.mPickedAttrName.Equals(string.Empty))
			{
				global::Mellenex.Api.ApiAttr.ModAttr(this.mPickedEntity, GameConfig.EGameAttrId._map[this.mPickedAttrName], this.mModAttrInput);
			}
			if (GUILayout.Button("-", guistyle, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(true)
			}) && this.mPickedEntity != null && this.mPickedAttrName != null && !this.mPickedAttrName.Equals(string.Empty))
			{
				global::Mellenex.Api.ApiAttr.ModAttr(this.mPickedEntity, GameConfig.EGameAttrId._map[this.mPickedAttrName], -this.mModAttrInput);
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			GUILayout.EndArea();
			GUILayout.EndHorizontal();
		}

		public override void DrawGUINolimit()
		{
			if (this.mPicking)
			{
				foreach (GameEntity gameEntity in GameBase.Singleton<BattleWorld>.Instance.mGameEntityGroup.GetEntities())
				{
					if (gameEntity.isDeath)
					{
						continue;
					}
					Vector2 vector = Mellenex.Api.ApiCamera.WorldToScreenPoint(Mellenex.Api.ApiWorld.GetEntityPosition(gameEntity));
					// WorldToScreenPoint counts y from the bottom while GUI counts from the top,
					// so Screen.height - y flips it. The 100x35 button is centred on x and sits 10
					// pixels below the entity.
					if (GUI.Button(new Rect(vector.x - 50f, (float)Screen.height - vector.y + 10f, 100f, 35f), string.Format("[{0}]获取属性", gameEntity.creationIndex)))
					{
						TEngine.Log.Info(string.Format("[{0}]获取属性", gameEntity.creationIndex));
						this.mPickedEntity = gameEntity;
					}
				}
			}
		}

		/// <summary>
		/// Draws the picked entity's attribute list. A dead entity, or one without an ID, clears
		/// the pick, so later frames show the no-unit message instead.
		/// </summary>
		private void ShowAttrList()
		{
			GUIStyle guistyle = new GUIStyle(GUI.skin.label);
			guistyle.fontSize = 20;
			guistyle.fixedWidth = 200f;
			if (this.mPickedEntity != null)
			{
				if (this.mPickedEntity.isDeath)
				{
					this.mPickedEntity = null;
					return;
				}
				if (!this.mPickedEntity.hasID || this.mPickedEntity.isDeath)
				{
					this.mPickedEntity = null;
					return;
				}
				GUILayout.TextArea(string.Format("当前单位：Entity[{0}]", this.mPickedEntity.creationIndex), guistyle, Array.Empty<GUILayoutOption>());
				this.scrollPosition = GUILayout.BeginScrollView(this.scrollPosition, Array.Empty<GUILayoutOption>());
				global::Mellenex.Api.AttrContainer attrContainer = global::Mellenex.Api.ApiAttr.GetAttrContainer(this.mPickedEntity.creationIndex);
				if (attrContainer != null)
				{
					// Iterating a ToArray copy means the container's dictionary can change during
					// button handling without breaking the loop.
					foreach (Mellenex.Api.AttrDataItem attrDataItem in attrContainer.mData.Values.ToArray<Mellenex.Api.AttrDataItem>())
					{
						// Attributes for which IsHandled is true are drawn in red and do nothing
						// when clicked; only the other attributes set mPickedAttrName.
						if (global::Mellenex.Api.ApiAttr.IsHandled(attrDataItem.mId))
						{
							if (GUILayout.Button(string.Format("<color=#C84945>[{0}]:{1}</color>", attrDataItem.mName, attrDataItem.GetValue()), this.mPanel.mStyleSmall.button, Array.Empty<GUILayoutOption>()))
							{
							}
						}
						else if (GUILayout.Button(string.Format("[{0}]:{1}", attrDataItem.mName, attrDataItem.GetValue()), this.mPanel.mStyleMiddle.button, Array.Empty<GUILayoutOption>()))
						{
							TEngine.Log.Info("选中属性 " + attrDataItem.mName);
							this.mPickedAttrName = attrDataItem.mName;
						}
					}
				}
				GUILayout.EndScrollView();
				return;
			}
			GUILayout.TextArea("当前无选中单位", guistyle, Array.Empty<GUILayoutOption>());
		}

		private float mModAttrInput;

		private GameEntity mPickedEntity;

		/// <summary>
		/// Starts true so entity buttons appear as soon as the page opens; OnClose turns it off.
		/// </summary>
		private bool mPicking = true;

		private string mPickedAttrName = "";

		private Vector2 scrollPosition = Vector2.zero;

		private float mScrollValue = -1f;
	}
}
