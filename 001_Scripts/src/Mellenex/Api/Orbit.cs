/*
 * Describes an orbit that stars circle around, anchored at an owner entity's view position plus an
 * offset that mirrors with the owner's facing. The constructor loads its parameters from config by
 * id and registers the orbit in ApiGalaxy's table under a fresh oid; Dispose removes it from that
 * table. Adding or removing a star re-spreads all star angles across the allowed angle range. The
 * fluent setters override config values after construction.
 */
using Cinemachine;
using DG.Tweening;
using GameBase;
using GameConfig;
using System.Collections.Generic;
using TEngine;
using UnityEngine;

namespace Mellenex.Api
{

    //星系类
    [System.Serializable]
    public class Orbit : GalaxyUnit
    {
        //id
        public string mOrbitId;
        public GameEntity mOwner = null;
        public Vector2 mOffset = new Vector2();
        public float mAngleRange = 360; //可运转角度
        public bool mFollowForward; //是否跟随朝向
        public float mAngleOffset = 0;
        public float mSpeedDir = 1; //xy 方向

        public float mRadius;
        public float mSpeed;
        public float mRootSlerp;
        public float mLocalSlerp;

        public Vector2 mPos;
        public int mOid { get; private set; }

        public Dictionary<int, Star> mStars;


        public Orbit(GameEntity owner, string orbitId)
        {
            mOwner = owner;

            // With no config found, only mOwner is set: mStars stays null and the orbit gets no
            // oid and no registration.
            if (ApiCfg.GetOrbitConfig(orbitId, out var cnf) == false)
            {
                return;
            }
            mOrbitId = orbitId;
            mPos = cnf.Pos;
            mOffset = cnf.Offset;
            mAngleRange = cnf.AngleRange;
            mFollowForward = cnf.FollowForward;
            mAngleOffset = cnf.AngleOffset;
            mSpeedDir = cnf.SpeedDir;
            mRadius = cnf.Radius;
            mSpeed = cnf.Speed;
            mRootSlerp = cnf.RootSlerp;
            mLocalSlerp = cnf.LocalSlerp;
            mStars = new Dictionary<int, Star>();
            mCreateTime = Time.time;
            mOid = ApiWorld.GetOid();
            ApiGalaxy.Instance.mOrbits.Add(mOid, this);
        }

        public Star AddStar(string name)
        {
            var star = new Star { mName = name, mAngle = 0, mRootSlerp = mRootSlerp, mLocalSlerp = mLocalSlerp,mSuperior = this };
            // Keyed by the star's own oid; Dictionary.Add throws on a duplicate key.
            mStars.Add(star.mOid, star);
            CacluStarAngle();
            return star;
        }

        internal void RemoveStar(int starOid)
        {
            if (mStars.ContainsKey(starOid))
            {
                mStars.Remove(starOid);
            }
            CacluStarAngle();
        }

        private void CacluStarAngle()
        {
            // With zero or one star nothing changes, so a lone star keeps its current angle.
            if (mStars.Count > 1)
            {
                // Full circle example: 4 stars on 360 give 90 each, so angles 0, 90, 180, 270.
                var val = mAngleRange / mStars.Count;
                if (mAngleRange < 360)
                {
                    // For partial arcs an odd count is rounded down to even before dividing: 3
                    // stars on 180 give 90 each, so angles 0, 90, 180; 4 stars give 45 each, so 0
                    // to 135.
                    val = mAngleRange / (mStars.Count - mStars.Count % 2); // 至少有2个，电话始终是对称的 
                }
                var startAngle = 0f;
                // Angles are assigned in the dictionary's enumeration order.
                foreach (var item in mStars)
                {
                    item.Value.mAngle = startAngle;
                    startAngle += val;
                }
            }
        }

        public Orbit Offset(Vector2 offset)
        {
            mOffset = offset;
            return this;
        }

        public Orbit Speed(float speed)
        {
            mSpeed = speed;
            return this;
        }
        public Orbit SpeedDir(float speedDir)
        {
            mSpeedDir = speedDir;
            return this;
        }

        public Orbit IsFollow(bool follow = true)
        {
            mFollowForward = follow;
            return this;
        }

        public Orbit AngleRange(float angleRange)
        {
            mAngleRange = angleRange;
            return this;
        }

        public Orbit AngleOffset(float angleOffset)
        {
            mAngleOffset = angleOffset;
            return this;
        }

        /// <summary>
        /// Sets the same field as SpeedDir.
        /// </summary>
        public Orbit Dir(float dir)
        {
            mSpeedDir = dir;
            return this;
        }

        /// 获取父物体真实位置,对于有父类坐标系的物体而言
        public override Vector2 GetPosition()
        {
            var temp = mOffset;
            // Example: offset (1, 2) with direction -1 gives (-1, 2).
            temp.x *= GetDirection();
            if (mOwner != null)
            {
                // With an owner, mPos is overwritten by its current view position on each call;
                // without one it keeps the config value.
                mPos = ApiWorld.GetEntityViewPosition(mOwner);
            }
            return (mPos + temp);
        }

        public override float GetDirection()
        {
            if (mFollowForward && mOwner != null)
            {
                return ApiWorld.GetEntityFlip(mOwner);
            }
            return 1;
        }
        public override void Dispose()
        {
            ApiGalaxy.Instance.mOrbits.Remove(mOid);
        }

    }
}
