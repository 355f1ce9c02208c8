/*
 * Page of one-click GM actions: spawning an enemy, toggling damage text, entering test battles,
 * filling coins and opening the shop, and starting battle 1 at a set wave. The wave buttons set
 * DataManager.mCurWave right after EnterBattle and register OnMapLoaded for the battle-world-ready
 * event. OnMapLoaded then loads a fixed test save and copies its battle inventory, equipment and
 * experience onto the local player.
 */
using System;
using Mellenex.Api;
using Mellenex.Data;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
	public class GmPage_Func : GmPageBase
	{
		public override string mPageName
		{
			get
			{
				return "   GM   ";
			}
		}

		public override void DrawGUI()
		{
			GUILayout.BeginVertical(Array.Empty<GUILayoutOption>());
			if (GUILayout.Button("添加敌人", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				// Spawns config 1002 as an enemy at a random point. The integer Random.Range
				// excludes its max, so x and y are whole numbers from 5 to 39, and z is 0.
				global::Mellenex.Api.ApiWorld.CreateActorFromCfg(1002, new Vector3((float)UnityEngine.Random.Range(5, 40), (float)UnityEngine.Random.Range(5, 40)), Vector2.zero, ECamp.CampEnemy, false, false);
			}
			if (GUILayout.Button("开关跳字", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				TEngine.BehaviourSingleton<MellenexFramework>.Instance.mGameSetting.mNoDmgText = !TEngine.BehaviourSingleton<MellenexFramework>.Instance.mGameSetting.mNoDmgText;
			}
			if (GUILayout.Button("1测试关卡", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				Mellenex.Api.ApiBattle.EnterBattle(99);
			}
			if (GUILayout.Button("2刷怪测试关", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				Mellenex.Api.ApiBattle.EnterBattle(100);
			}
			if (GUILayout.Button("商店测试", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				// Outside a battle the shop is not opened. The vertical group is closed before the
				// early return so that GUILayout's begin and end calls stay paired.
				if (!DataManager.mIsBattle)
				{
					GUILayout.EndVertical();
					return;
				}
				Mellenex.Api.ApiPlayer.SetCurrency(ECurrencyType.BattleCoin, 10000f);
				GameModule.UI.ShowUI<UI.UiShop>(Array.Empty<object>());
			}
			if (GUILayout.Button("战中测试-10关", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				Mellenex.Api.ApiBattle.EnterBattle(1);
				DataManager.mCurWave = 10;
				TEngine.GameEvent.AddEventListener(MellenexEvtId.OnBattleWorldReady, new Action(this.OnMapLoaded));
			}
			if (GUILayout.Button("战中测试-15关", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				Mellenex.Api.ApiBattle.EnterBattle(1);
				DataManager.mCurWave = 15;
				TEngine.GameEvent.AddEventListener(MellenexEvtId.OnBattleWorldReady, new Action(this.OnMapLoaded));
			}
			if (GUILayout.Button("战中测试-16关", this.mPanel.mStyleBig.button, new GUILayoutOption[]
			{
				GUILayout.ExpandWidth(false)
			}))
			{
				Mellenex.Api.ApiBattle.EnterBattle(1);
				DataManager.mCurWave = 16;
				TEngine.GameEvent.AddEventListener(MellenexEvtId.OnBattleWorldReady, new Action(this.OnMapLoaded));
			}
			GUILayout.EndVertical();
		}

		public GmPage_Func(GmPanel gmPanel) : base(gmPanel)
		{
		}

		public override void OnInit()
		{
		}

		public override void DrawGUINolimit()
		{
		}

		public override void OnClose()
		{
		}

		public override void OnPick()
		{
		}

		private void OnMapLoaded()
		{
			// Removes itself first so each registration runs only once. A new Action over the same
			// method and target compares equal, so the removal matches the listener that was
			// added.
			TEngine.GameEvent.RemoveEventListener(MellenexEvtId.OnBattleWorldReady, new Action(this.OnMapLoaded));
			this.mTestPlayerSave = TEngine.BehaviourSingleton<MellenexFramework>.Instance.mSaveSystem.Load("Assets/Resources/test_save_15wave.bin");
			// If the file is missing or unreadable, Load returns null and nothing is applied.
			if (this.mTestPlayerSave != null)
			{
				Mellenex.Api.ApiPlayer.ReplaceBattleData(this.mTestPlayerSave.mInventoryData[(int)EInventoryType.Battle], this.mTestPlayerSave.mItemInfos_Battle);
				// Equipment is applied after the battle inventory is replaced, so the player
				// reflects the loaded items.
				Mellenex.Api.ApiPlayer.ApplyEquipInventory(DataManager.mLocalPlayer);
				Mellenex.Api.ApiPlayer.AddExp(this.mTestPlayerSave.mBattleSaveData.mDataRecordBattle[GameConfig.ERecordId.battle_exp]);
			}
		}

		public int mWeapCount;

		private PlayerSave mTestPlayerSave;
	}
}
