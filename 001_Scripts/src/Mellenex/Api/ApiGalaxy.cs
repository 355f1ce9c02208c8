/*
 * Keeps registries of orbits and stars keyed by integer ids and computes star positions as
 * circular motion around an owning orbit. Each Star adds itself to mStars in its constructor with
 * an id from ApiWorld.GetOid, and its Dispose removes it from its orbit and the registry.
 * GetPosition turns time elapsed since the orbit's creation into an angle, places the star on the
 * orbit's radius, tilts the result for a side view, optionally smooths it and adds the parent's
 * position, which recurses up the chain of superiors.
 */
using System.Collections.Generic;
using System.Linq;
using Mellenex.Game;
using GameBase;
using Unity.Mathematics;
using UnityEngine;

namespace Mellenex.Api
{
    public class ApiGalaxy : Singleton<ApiGalaxy>
    {
        public Dictionary<int, Orbit> mOrbits;
        public Dictionary<int, Star> mStars;
        public Quaternion mYCoordTrans;
        protected override void Init()
        {
            mOrbits = new Dictionary<int, Orbit>();
            mStars = new Dictionary<int, Star>();
            // A 60 degree turn about the X axis; applied to a 2D point it keeps x and halves y, so
            // (0, 1) becomes (0, 0.5) once the Z part is dropped.
            mYCoordTrans = Quaternion.AngleAxis(60, Vector3.right);
        }

        public override void Dispose()
        {
            mOrbits.Clear();
            mOrbits = null;
            
            mStars.Clear();
            mStars = null;
        }
        
        public static Star CreateStar(GameEntity owner, string orbitId, out Orbit orbit)
        {
            orbit = GetOrbit(owner, orbitId);
            // The star name is built from a fixed prefix and the current count of registered
            // stars.
            return orbit.AddStar("test star" + Instance.mStars.Count);
        }

        public static bool RemoveStar(int starID)
        {
            if (Instance.mStars.TryGetValue(starID, out Star star))
            {
                // Star.Dispose removes the entry; an unknown id returns false.
                star.Dispose();
                return true;
            }

            return false;
        }

        public static Orbit GetOrbit(GameEntity owner, string orbitId)
        {
            Orbit orbit = null;
            if (owner != null)
            {
                // An orbit matches on the owner's creation index and the orbit id; a null owner
                // skips the search and always yields a new Orbit, which this method does not add
                // to mOrbits.
                Orbit[] orbits = Instance.mOrbits.Values.Where(x => x.mOwner.creationIndex == owner.creationIndex && x.mOrbitId == orbitId).ToArray();
                if (orbits.Length > 0)
                {
                    orbit = orbits[0];
                }
            }

            if (orbit == null)
            {
                orbit = new Orbit(owner, orbitId);
            }
            
            return orbit;
        }

        public static Star GetStarByOid(int starId)
        {
            if (Instance.mStars.ContainsKey(starId))
            {
                return Instance.mStars[starId];
            }

            return null;
        }

    }

    /// <summary>
    /// 轨道上至少有一颗星星，但也可以有更多的行星
    /// </summary>
    public abstract class GalaxyUnit
    {
        public float mCreateTime;

        /// <summary>
        /// 上级节点可以是另一个星星或者另一个节点（递归）
        /// </summary>
        public GalaxyUnit mSuperior;

        public abstract Vector2 GetPosition();
        public abstract float GetDirection();
        public abstract void Dispose();
    }

    /// <summary>
    /// 星星一个没有子节点的单元，同时也保证了创建出的星星至少要附着在一颗现有的星星上
    /// </summary>
    [System.Serializable]
    public class Star : GalaxyUnit
    {
        public int mOid { get; private set; }
        public string mName;
        
        /// <summary>
        /// 相对于地面的角度，通常是随机的
        /// </summary>
        public float mAngle;
        
        /// <summary>
        /// 父级位置
        /// </summary>
        public Vector2 mRootSlerpPos { get; private set; }
        /// <summary>
        /// 父级velocity
        /// </summary>
        public float mRootSlerp;
        /// <summary>
        /// 本地位置
        /// </summary>
        public Vector2 mLocalSlerpPos { get; private set; }
        /// <summary>
        /// 本地velocity
        /// </summary>
        public float mLocalSlerp;
        
        
        
        public Star()
        {
            mCreateTime = Time.time;
            mOid = ApiWorld.GetOid();
            // Dictionary.Add throws if the id is already registered.
            ApiGalaxy.Instance.mStars.Add(mOid, this);
        }

        public override float GetDirection()
        {
            return mSuperior.GetDirection();
        }

        public override Vector2 GetPosition()
        {
            Orbit superiorCast = mSuperior as Orbit;
            // mSuperior must be an Orbit. With 2 seconds since the orbit was created, mSpeed 30,
            // mAngle 10, mSpeedDir 1 and mAngleOffset 0, the angle is 70.
            float angle = (Time.time - mSuperior.mCreateTime) * superiorCast.mSpeed + (mAngle * superiorCast.mSpeedDir) + superiorCast.mAngleOffset;
            Vector2 position = ((float2)Vector2.right).Rotate(angle) * superiorCast.mRadius;
            // 转换坐标系为横板
            position = ApiGalaxy.Instance.mYCoordTrans * position;
            // GetDirection multiplies x, so a negative value mirrors the orbit horizontally.
            position.x *= GetDirection();
            
            if (mLocalSlerp > 0)
            {
                // Smoothing moves a fraction of mLocalSlerp times fixedDeltaTime toward the new
                // point per call: 5 with a step of 0.02 covers 10% of the gap.
                mLocalSlerpPos = Vector2.Lerp(mLocalSlerpPos, position, mLocalSlerp * Time.fixedDeltaTime);
            }
            else
            {
                mLocalSlerpPos = position;
            }

            if (mSuperior != null)
            {
                if (mRootSlerp > 0)
                {
                    // The parent position is smoothed the same way when mRootSlerp is positive.
                    mRootSlerpPos = Vector2.Lerp(mRootSlerpPos, mSuperior.GetPosition(), mRootSlerp * Time.fixedDeltaTime);
                    return mRootSlerpPos + mLocalSlerpPos;
                }
                else
                {
                    return mSuperior.GetPosition() + mLocalSlerpPos;
                }
            }

            return mLocalSlerpPos;
        }

        public override void Dispose()
        {
            (mSuperior as Orbit).RemoveStar(mOid);
            ApiGalaxy.Instance.mStars.Remove(mOid);
            mSuperior.Dispose();
        }
    }
}
