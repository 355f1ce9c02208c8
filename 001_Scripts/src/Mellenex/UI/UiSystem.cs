/*
 * System-layer window that shows an item info popup and supplies the shared drag node.
 * ScriptGenerator binds child widgets by hierarchy path, OnCreate builds four reusable paused
 * tweens and subscribes to the show and hide events, and OnDestroy kills the tweens and
 * unsubscribes. OnShowItemInfo fills icon, name, colour, id tag, perk text and weapon stats from
 * ApiCfg, then plays scale-up and fade-in. OnHideItemInfo plays shrink and fade-out, and the
 * shrink moves the popup offscreen when done.
 */
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameBase;
using GameConfig;
using item = GameConfig.item;
using perk = GameConfig.perk;
using Mellenex.Api;
using Mellenex.Game;
using TEngine;
using TMPro;
using Sirenix.OdinInspector;

namespace Mellenex.UI
{
	[Window(UILayer.System, "", false, 10)]
	class UiSystem : UIWindow
	{
		RectTransform m_rectDragNode = null;
		RectTransform m_rectItemInfoPopup = null;
		CanvasGroup m_canvasGroup = null;
		Image m_imgTitleBg = null;
		Image m_imgIcon = null;
		TextMeshProUGUI m_tmpItemName = null;
		TextMeshProUGUI m_tmpEquipType = null;
		TextMeshProUGUI m_tmpAtk = null;
        TextMeshProUGUI m_tmpItemTags = null;
		TextMeshProUGUI m_tmpItemDesc = null;

		//itemInfo动画
        const float PADDING_SIZE = 300;
        Tween mShowTween = null;
		Tween mHideTween = null;
        Tween mShowTweenFadeIn = null;
		Tween mHideTweenFadeOut = null;
		VerticalLayoutGroup mVerticalLayout = null;
		/// <summary>
		/// Paths must match the prefab hierarchy exactly; all popup widgets sit under the
		/// m_rectItemInfoPopup/m_canvasGroup nodes.
		/// </summary>
		protected override void ScriptGenerator()
		{
			m_rectDragNode = FindChildComponent<RectTransform>("m_rectDragNode"); ;
			m_rectItemInfoPopup = FindChildComponent<RectTransform>("m_rectItemInfoPopup"); ;
			m_canvasGroup = FindChildComponent<CanvasGroup>("m_rectItemInfoPopup/m_canvasGroup"); ;
			m_imgTitleBg = FindChildComponent<Image>("m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg"); ;
			m_imgIcon = FindChildComponent<Image>("m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg/m_imgIcon"); ;
			m_tmpItemName = FindChildComponent<TextMeshProUGUI>("m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg/m_tmpItemName"); ;
            m_tmpEquipType = FindChildComponent<TextMeshProUGUI>("m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg/equip_type/m_tmpEquipType"); ;
            m_tmpAtk = FindChildComponent<TextMeshProUGUI>("m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg/m_tmpAtk"); ;
			m_tmpItemTags = FindChildComponent<TextMeshProUGUI>("m_rectItemInfoPopup/m_canvasGroup/m_tmpItemTags"); ;
            m_tmpItemDesc = FindChildComponent<TextMeshProUGUI>("m_rectItemInfoPopup/m_canvasGroup/m_tmpItemDesc"); ;
		}

		protected override void OnCreate()
		{
			// Publishes the drag node to other code through DataManager.
			DataManager.DragNode = m_rectDragNode;
            mVerticalLayout = m_canvasGroup.GetComponent<VerticalLayoutGroup>();

			// SetAutoKill(false) keeps each tween alive so it can be restarted on every show or
			// hide. SetUpdate(true) runs it on unscaled time, so it plays while the game is
			// paused. Pause stops it from playing at creation.
			mShowTween = m_rectItemInfoPopup.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutQuad).SetAutoKill(false).SetUpdate(true).Pause();
			mHideTween = m_rectItemInfoPopup.DOScale(Vector3.one * 0.9f, 0.15f).SetEase(Ease.InQuad)
				.SetAutoKill(false).SetUpdate(true).Pause().OnComplete(()=>{
					// After the shrink finishes, the popup is moved 1000 units to the right, out
					// of view.
					m_rectItemInfoPopup.anchoredPosition = Vector2.right * 1000;
				});

			// Alpha is animated through getter and setter lambdas with the generic DOTween.To,
			// targeting 1 here and 0 in the fade-out.
			mShowTweenFadeIn = DOTween.To(()=>{
				return m_canvasGroup.alpha;
			},x=>{
				m_canvasGroup.alpha = x;
			},1,0.15f).SetEase(Ease.OutQuad).SetAutoKill(false).SetUpdate(true).Pause();
			mHideTweenFadeOut = DOTween.To(()=>{
				return m_canvasGroup.alpha;
			},x=>{
				m_canvasGroup.alpha = x;
			},0,0.15f).SetEase(Ease.InQuad).SetAutoKill(false).SetUpdate(true).Pause();

            GameEvent.AddEventListener<Vector3,int,int>(MellenexEvtId.ShowItemInfo,OnShowItemInfo);
			GameEvent.AddEventListener(MellenexEvtId.HideItemInfo,OnHideItemInfo);
		}

		protected override void OnDestroy()
		{
			mShowTween?.Kill();
			mHideTween?.Kill();
			mShowTweenFadeIn?.Kill();
			mHideTweenFadeOut?.Kill();
            GameEvent.RemoveEventListener<Vector3,int,int>(MellenexEvtId.ShowItemInfo,OnShowItemInfo);
			GameEvent.RemoveEventListener(MellenexEvtId.HideItemInfo,OnHideItemInfo);
		}
		
		private void OnShowItemInfo(Vector3 uiPos,int itemId,int quailty)
		{
            // Non-positive ids are ignored, and the popup stays as it was.
            if (itemId <= 0)
                return;
			ApiCfg.GetItemConfig(itemId,out Item itemCfg);
			ApiSource.GetSprite(itemCfg.ItemIcon,out var icon);
			m_imgIcon.sprite = icon;
			m_imgIcon.SetNativeSize();
			m_tmpItemName.text = itemCfg.ItemName;
			m_tmpItemDesc.text = itemCfg.ItemDesc;
			m_tmpEquipType.text = itemCfg.EquipType.ToString();
			ApiCfg.GetQualityColor(quailty,out var typeColor);
            m_imgTitleBg.color = typeColor;
            // Keeps the popup at least 300 pixels from each side: on a 1920-wide screen, x 100
            // becomes 300 and x 1800 becomes 1620.
            m_rectItemInfoPopup.position = new Vector3(Mathf.Clamp(uiPos.x,PADDING_SIZE,Screen.width - PADDING_SIZE),uiPos.y,0f);
            ApiCfg.GetEquipConfig(itemId, out Equip equipCfg);
            m_tmpItemTags.text = "";

            StringBuilder builder = new StringBuilder();
            // The tag line shows only the item id, small and grey.
            builder.Append($"<color=#e5e5e5><size=20>#{itemId}</size></color>\n");
            m_tmpItemTags.text = builder.ToString();

            StringBuilder descBuilder = new StringBuilder();
            int validQuality = quailty;
            // In personal perk mode, perks are fetched at the maximum quality. GetDesc below still
            // compares each perk's quality with the real one, so perks above the item's quality
            // get false.
            if (equipCfg.PerkEffectMode == perk.PerkEffectMode.Personal)
            {
                validQuality = ApiCfg.Instance.mQualityMax;
            }
            ApiCfg.GetItemPlayerPerksByLevel(itemId, validQuality, out var playerCacluPerks);
            // When no perks come back, the description keeps the plain item text set above and
            // player perks are not shown.
            if (ApiCfg.GetItemPerksByLevel(itemId, validQuality, out var otherPerks))
            {
                foreach (var perk in otherPerks)
                {
                    var desc = perk.GetDesc(perk.Quailty <= quailty);
                    if (desc.Length > 0)
                    {
                        descBuilder.Append(desc + "\n");
                    }
                }

                //添加玩家word修正效果提示
                foreach (var cacluPerk in playerCacluPerks)
                {
                    var desc = cacluPerk.GetDesc(cacluPerk.Quailty <= quailty);
                    if (desc.Length > 0)
                    {
                        descBuilder.Append(desc + "\n");
                    }
                }

                m_tmpItemDesc.text = descBuilder.ToString();
                // Forces the text mesh and the layout to rebuild now, so the popup's size matches
                // the new text in this frame.
                m_tmpItemDesc.ForceMeshUpdate();
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_canvasGroup.transform as RectTransform);
            }
            // The attack line appears only for equipment of weapon type.
            m_tmpAtk.gameObject.SetActive(itemCfg.ItemType == item.ItemType.Equip && itemCfg.EquipType == item.EquipType.Weapon);
			if(itemCfg.ItemType == item.ItemType.Equip && itemCfg.EquipType == item.EquipType.Weapon)
			{
				string atk = Mathf.Round(ApiCfg.GetWeaponAtk(itemId,quailty)).ToString();
				// Crit damage is shown as a percentage: 1.5 becomes 150%.
				string crit = Mathf.Round(equipCfg.CritDamage * 100).ToString();
                m_tmpAtk.text = "<sprite=77>" + atk + "  <sprite=70>" + crit + "%";
			}

			// The hide tweens are paused before the show pair restarts, so the two pairs never
			// drive scale and alpha at once.
			mHideTween.Pause();
			mHideTweenFadeOut.Pause();
            mShowTween.Restart();
			mShowTweenFadeIn.Restart();
		}
		private void OnHideItemInfo()
		{
			// Mirror of the show step: the show pair is paused first, so the hide pair alone
			// controls scale and alpha.
			mShowTween.Pause();
			mShowTweenFadeIn.Pause();
			mHideTween.Restart();
			mHideTweenFadeOut.Restart();
		}
	}
}
