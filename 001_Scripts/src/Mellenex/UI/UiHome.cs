/*
 * Drives the full-screen home view where the player picks an actor and a difficulty before
 * starting a battle. The actor selector is filled from the player_actor_list parameter. Each
 * selection change is saved to PlayerPrefs, resolves the actor's weapon into an icon and caption,
 * and sets the player's avatar. Difficulty buttons unlock from the player's completion record,
 * write the difficulty skill and level into Game.DataManager, and are saved the same way. A
 * delayed callback from OnCreate replays the saved actor and difficulty so the preview and
 * selection box show the last choices.
 */
using GameLogic;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mellenex.UI
{
    [Window(UILayer.UI,fullScreen:true)]
    class UiHome : UIWindow
    {
        #region 脚本工具生成的代码
        private ActorSelectorScroll m_assActorSelector;
        private Button m_btnPrevCell;
        private Button m_btnNextCell;
        private Image m_imgShowWeaponInfo;
        private Image m_imgWeaponIcon;
        private TextMeshProUGUI m_tmpWeaponInfo;
        private Button m_btnDiff1;
        private Button m_btnDiff2;
        private Button m_btnDiff3;
        private TextMeshProUGUI m_tmpDiffInfo;
        private UnityEngine.RectTransform m_rectSelectBox;
        private Button m_btnStartBattle;
        /// <summary>
        /// Each widget is found by its path under the window root, so renaming or moving a child in
        /// the prefab breaks the lookup; the listeners are added here, once per window instance.
        /// </summary>
        protected override void ScriptGenerator()
        {
            m_assActorSelector = FindChildComponent<ActorSelectorScroll>("m_assActorSelector");
            m_btnPrevCell = FindChildComponent<Button>("m_btnPrevCell");
            m_btnNextCell = FindChildComponent<Button>("m_btnNextCell");
            m_imgShowWeaponInfo = FindChildComponent<Image>("weaponPreview/m_imgShowWeaponInfo");
            m_imgWeaponIcon = FindChildComponent<Image>("weaponPreview/m_imgWeaponIcon");
            m_tmpWeaponInfo = FindChildComponent<TextMeshProUGUI>("weaponPreview/m_tmpWeaponInfo");
            m_btnDiff1 = FindChildComponent<Button>("difficulty/m_btnDiff1");
            m_btnDiff2 = FindChildComponent<Button>("difficulty/m_btnDiff2");
            m_btnDiff3 = FindChildComponent<Button>("difficulty/m_btnDiff3");
            m_tmpDiffInfo = FindChildComponent<TextMeshProUGUI>("m_tmpDiffInfo");
            m_rectSelectBox = FindChildComponent<RectTransform>("m_rectSelectBox");
            m_btnStartBattle = FindChildComponent<Button>("m_btnStartBattle");
            m_btnPrevCell.onClick.AddListener(OnClickPrevCellBtn);
            m_btnNextCell.onClick.AddListener(OnClickNextCellBtn);
            m_btnDiff1.onClick.AddListener(OnClickDiff1Btn);
            m_btnDiff2.onClick.AddListener(OnClickDiff2Btn);
            m_btnDiff3.onClick.AddListener(OnClickDiff3Btn);
            m_btnStartBattle.onClick.AddListener(OnClickStartBattleBtn);
        }

        #endregion

        /// <summary>
        /// These PlayerPrefs keys carry the actor index and the 1-based difficulty across sessions;
        /// changing either string loses the values already saved under the old one.
        /// </summary>
        private const string ACTOR_SELECT_PREF_KEY = "SelectedActorIndex";
        private const string DIFFICULTY_SELECT_PREF_KEY = "SelectedDifficutyIndex";
        /// <summary>
        /// Rich-text caption: the item name at size 50, a line break, then an inline sprite
        /// followed by the weapon's base attack.
        /// </summary>
        private const string WEAPON_INFO_FORMAT = "<size=50>{0}</size>\r\n<sprite=77>{1}";

        /// <summary>
        /// Each difficulty handler does the same three steps: apply the difficulty's skill, move
        /// the highlight box onto the pressed button in world space, and save the level number.
        /// </summary>
        private void OnClickDiff1Btn()
        {
            SelectDifficulty(1);
            m_rectSelectBox.position = m_btnDiff1.transform.position;
            UnityEngine.PlayerPrefs.SetInt(DIFFICULTY_SELECT_PREF_KEY, 1);
        }
        private void OnClickDiff2Btn()
        {
            SelectDifficulty(2);         
            m_rectSelectBox.position = m_btnDiff2.transform.position;
            UnityEngine.PlayerPrefs.SetInt(DIFFICULTY_SELECT_PREF_KEY, 2);
        }
        private void OnClickDiff3Btn()
        {
            SelectDifficulty(3);       
            m_rectSelectBox.position = m_btnDiff3.transform.position;
            UnityEngine.PlayerPrefs.SetInt(DIFFICULTY_SELECT_PREF_KEY, 3);
        }
        private void OnClickStartBattleBtn()
        {
            // The integer Random.Range excludes its upper bound, so this yields 1 or 2, and the
            // clamp to 0..2 leaves either value unchanged.
            var rndLevel = UnityEngine.Mathf.Clamp(UnityEngine.Random.Range(1, 3), 0, 2);

            // 随机抽2个关卡
            Api.ApiBattle.EnterBattle(rndLevel);
        }

        private void OnClickNextCellBtn()
        {
            m_assActorSelector.SelectNextCell();
        }

        private void OnClickPrevCellBtn()
        {
            m_assActorSelector.SelectPrevCell();
        }

        protected override void OnCreate()
        {
            // The saved actor index defaults to 0 on a first run.
            int index = UnityEngine.PlayerPrefs.GetInt(ACTOR_SELECT_PREF_KEY, 0);
            Api.ApiCfg.GetParamConfig(GameConfig.EParamName.player_actor_list, out var param);
            // The id list must be loaded into the selector before SelectCell, since the index
            // refers to a position in that list.
            m_assActorSelector.UpdateData(param.IntList);
            m_assActorSelector.SelectCell(index);
            m_assActorSelector.OnSelectionChanged(OnSelectionChanged);

            // The weapon image acts as a press-and-hold button: pointer down shows the item
            // tooltip and pointer up hides it.
            var showWeaponEvtListener = m_imgShowWeaponInfo.GetComponent<EventTriggerListener>();
            showWeaponEvtListener.OnDown += OnShowWeaponInfo;
            showWeaponEvtListener.OnUp += OnCloseWeaponInfo;

            // The record unlocks difficulties in order, e.g. a value of 1 enables Diff1 and Diff2
            // but not Diff3; any value below 0 leaves all three disabled.
            var diff = Api.ApiPlayer.GetRecordData(GameConfig.ERecordId.difficulty_complate_index);
            m_btnDiff1.interactable = diff >= 0;
            m_btnDiff2.interactable = diff >= 1;
            m_btnDiff3.interactable = diff >= 2;
            // Captures the saved actor index, refreshes the weapon preview for it, then reapplies
            // the saved difficulty by calling the click handlers directly rather than through the
            // buttons.
            void Dispatch(params object[] param)
            {
                OnSelectionChanged(index);
                // Saved values map as 3 or more to Diff3, 2 to Diff2, and 1 or less to Diff1, so
                // the first-run default of 0 selects Diff1.
                int last = UnityEngine.PlayerPrefs.GetInt(DIFFICULTY_SELECT_PREF_KEY, 0);
                if (last >= 3)
                {
                    OnClickDiff3Btn();
                }
                else if (last >= 2)
                {
                    OnClickDiff2Btn();
                }
                else if (last <= 1)
                {
                    OnClickDiff1Btn();
                }
            }

            // The replay is deferred 0.3 seconds through the engine timer instead of running
            // inline in OnCreate.
            TEngine.GameModule.Timer.AddTimer(Dispatch, 0.3f, false, false);       
        }

        private void OnShowWeaponInfo(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData ev)
        {
            // The tooltip is anchored 100 world units above the weapon image and is told which
            // weapon to show through mCurWeaponId.
            var pos = m_imgShowWeaponInfo.transform.position + UnityEngine.Vector3.up * 100;
            TEngine.GameEvent.Send(Mellenex.Game.MellenexEvtId.ShowItemInfo, pos, mCurWeaponId, 1);
        }
        private void OnCloseWeaponInfo(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData ev)
        {
            TEngine.GameEvent.Send(Mellenex.Game.MellenexEvtId.HideItemInfo);
        }

        /// <summary>
        /// Stays 0 until a selection resolves actor, item and equip configs, so the tooltip can be
        /// sent id 0 before then.
        /// </summary>
        private int mCurWeaponId = 0;
        private void OnSelectionChanged(int index)
        {
            // The index is saved before any config lookup, so it persists even if the lookups
            // below fail.
            UnityEngine.PlayerPrefs.SetInt(ACTOR_SELECT_PREF_KEY, index);
            Api.ApiCfg.GetParamConfig(GameConfig.EParamName.player_actor_list, out var param);
            var actorId = param.IntList[index];
            // Any missing actor, item or equip config returns early and leaves the previous weapon
            // preview, weapon id and avatar untouched.
            if (!Api.ApiCfg.GetActorConfig(actorId, out var actor))
            {
                return;
            }
            if(!Api.ApiCfg.GetItemConfig(actor.Weapon, out var item))
            {
                return;
            }
            if(!Api.ApiCfg.GetEquipConfig(actor.Weapon, out var equip))
            {
                return;
            }

            mCurWeaponId = actor.Weapon;
            m_imgWeaponIcon.SetSprite(item.ItemIcon, true);
            m_tmpWeaponInfo.text = string.Format(WEAPON_INFO_FORMAT, item.ItemName, equip.AtkBase);
            Api.ApiPlayer.SetAvatarId(actorId);
        }

        /// <summary>
        /// Takes the difficulty level as 1 to 3 and reads the matching skill from
        /// level_difficulty_skill_list; e.g. level 2 reads IntList[1], and its description becomes
        /// the difficulty text.
        /// </summary>
        private void SelectDifficulty(int index)
        {
            Api.ApiCfg.GetParamConfig(GameConfig.EParamName.level_difficulty_skill_list, out var param);
            var skillId = param.IntList[index - 1];
            Game.DataManager.mDifficultySkill = skillId;
            Game.DataManager.mCurDifficulty = index;
            Api.ApiCfg.GetSkillConfig(skillId, out var skill);
            m_tmpDiffInfo.text = skill.Desc;

        }
    }
}
