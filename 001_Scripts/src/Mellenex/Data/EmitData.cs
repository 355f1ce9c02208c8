/*
 * Runtime state for one emitted projectile or laser. CopyFromTable loads an emit config through
 * ApiCfg and copies its fields, cloning each list so that changes to one instance do not touch the
 * table. The other fields track the caster, the target, entities already hit, and the position and
 * angle accumulated frame by frame. Reset clears that runtime state and reloads the normal preset,
 * so a reset instance is ready for reuse.
 */
using UnityEngine;
using GameConfig;
using emit = GameConfig.emit;
using System.Collections.Generic;
using Mellenex.Api;
using Unity.Mathematics;
using TEngine;

namespace Mellenex.Data
{
	public static class EmitDataExtenstion
	{
        /// <summary>
        /// A list counts as empty when it is null, has no elements or holds only zeros: {0, 0}
        /// gives true and {0, 0.5} gives false.
        /// </summary>
        public static bool IsEmpty(this List<float> list)
        {
            if (list == null)
                return true;
            if (list.Count == 0)
                return true;
            foreach (var item in list)
                if (item != 0f)
                    return false;
            return true;
        }
    }

	public class EmitData
	{
		/// <summary>
		/// Config row from the last successful CopyFromTable; Reset sets it to null before the
		/// preset is reloaded.
		/// </summary>
		Emit cnf = null;
		public bool mActive = false;
		public bool mIsCopy = false;
		public GameEntity ex_caster = null;
		public GameEntity ex_target = null;
		/// <summary>
		/// Ids of entities this emit has already hit; Reset clears it.
		/// </summary>
		public HashSet<int> ex_hitlist = new HashSet<int>();
		public Vector2 custom_position = new Vector2();


		//外部强行修正起始角度
		public float custom_angle = 0f;

		//释放时的角度角色角度
		public float move_angle = 0f;

		//跟随发射器运动的角色角度
		public float move_angle_local = 0f;

		//运动角度
		public Vector2 move_pos = Vector2.zero;
		public Vector2 move_pos_local = Vector2.zero;


		//逐帧累积的角度
		public float cur_angle = 0f;
		public Vector2 cur_pos = Vector2.zero;
		public Vector2 cur_pos_local = Vector2.zero;

		//逐帧累积的角色角度
		public float cur_angle_local = 0f;

		//开火计数
		public int cur_fire_count = 0;

		#region 配置表字段
		public int Id;
		public List<string> Model;
		public List<string> HitEffect;
  		public List<string> DeathEffect;
		public bool Optimize;
		public float DmgRate;
		public emit.PosMod InitPos;
		public emit.DirMode InitDir;
		public emit.PosMod FollowPos;
		public emit.DirMode FollowDir;
		public Vector2 Position;
		public float Angle;
		public Vector2 LocalPos;
		public List<float> LocalAngle;
		public string Anchor;
		public List<float> Size;
		public List<float> Speed;
		public float LifeTime;
		public float LaserLength;
		public emit.CampRelation CampType;
		public List<string> Scripts;
		public float DamageRate;
		public int FireCount;
		public List<float> FireInterval;
		//发射弹道
		public List<float> FireRot;
		public List<float> FireRotLocal;

		//发射器位移
		public Vector2 FireMove;
		public Vector2 FireMoveLocal;
		public bool LockTarget;
		#endregion

		public float HitResetInterval = default;
		/// <summary>
		/// When the id has no config, returns false and leaves the copied table fields as they
		/// were. On success, overwrites them all and sets mActive to true. Runtime fields such as
		/// positions and the hit list are left alone, so Reset handles those when an instance is
		/// reused.
		/// </summary>
		public bool CopyFromTable(int emitId)
		{
			if (!ApiCfg.GetEmitConfig(emitId, out cnf))
			{
				return false;
			}

			Id = cnf.Id;
			Model = new List<string>(cnf.Model);
			HitEffect = new List<string>(cnf.HitEffect);
			DeathEffect = new List<string>(cnf.DeathEffect);
			Optimize = cnf.Optimize;
			DmgRate = cnf.DmgRate;
			InitPos = cnf.InitPos;
			InitDir = cnf.InitDir;
			FollowPos = cnf.FollowPos;
			FollowDir = cnf.FollowDir;
			Position = cnf.Position;
			Angle = cnf.Angle;
			LocalPos = cnf.LocalPos;
			LocalAngle = new List<float>(cnf.LocalAngle);
			Anchor = cnf.Anchor;
			Size = new List<float>(cnf.Size);
			Speed = new List<float>(cnf.Speed);
			LifeTime = cnf.LifeTime;
			LaserLength = cnf.LaserLength;
			CampType = cnf.CampType;
			Scripts = new List<string>(cnf.Scripts);
			DamageRate = cnf.DamageRate;
			FireCount = cnf.FireCount;
			FireInterval = new List<float>(cnf.FireInterval);
			FireRot = new List<float>(cnf.FireRot);
			FireRotLocal = new List<float>(cnf.FireRotLocal);
			FireMove = cnf.FireMove;
		    FireMoveLocal =	cnf.FireMoveLocal;
			LockTarget = cnf.LockTarget;
			HitResetInterval = cnf.HitResetInterval;
			mActive = true;
			return true;
		}
		public void Reset()
		{
			cnf = null;
			mActive = false;
			mIsCopy = false;
			ex_caster = null;
			ex_target = null;
			ex_hitlist.Clear();
			custom_position = default;
			custom_angle = 0f;
            move_pos = Vector2.zero;
			move_angle = 0f;
			move_pos_local = Vector2.zero;
			move_angle_local = 0f;
			cur_pos = Vector2.zero;
            cur_angle = 0f;
			cur_pos_local = Vector2.zero;
			cur_angle_local = 0f;
			cur_fire_count = 0;
			CopyFromTable((int)(EEmitPresetId.normal));
		}
	}
}
