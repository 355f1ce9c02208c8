/*
 * Creates pooled visual effects by name: each method asks ApiSource for a controller, casts it to
 * the effect type it needs, places and activates it, and attaches it to an optional Transform
 * parent and an optional game entity parent. CreateEffect and CreateLineEffect take any effect
 * name, while the two alert methods use fixed effect names and also set a duration and a scale
 * taken from their shape arguments.
 */
using Mellenex.Game;
using Mellenex.Game.Controller;
using GameBase;
using GameConfig;
using GameLogic;
using TEngine;
using UnityEngine;
using Log = TEngine.Log;

namespace Mellenex.Api
{
    /// <summary>
    /// 一个决定特效如何创建的系统，会通过配置指定对象池等细节
    /// </summary>
    public class ApiEffect : Singleton<ApiEffect>
    {
        /// <summary>
        /// Fixed effect names looked up in ApiSource by CreateAlertCircle and CreateAlertRect.
        /// </summary>
        private const string EFFECT_NAME_ALERT_CIRCLE = "eff_alert_circle";
        private const string EFFECT_NAME_ALERT_RECT = "eff_alert_rect";
        protected override void Init()
        { }

        public override void Dispose()
        { }

        public static EffectController CreateEffect(string effectName, Vector3 position = default, Quaternion rotation = default, Transform transParent = null, GameEntity entityParent = null)
        {
            // Only an exactly empty name is rejected here; the error is logged and null is
            // returned before any lookup.
            if (effectName.Equals(string.Empty))
            {
                Log.Error("ApiEffect.CreateEffect effectName is empty : " + effectName);
                return null;
            }

            EffectController effect = ApiSource.GetController(effectName, null) as EffectController;
            // A second lookup is made when the first returns nothing or a controller whose
            // GameObject is gone; only a null from that second lookup ends creation.
            if (effect == null || effect.gameObject == null)
            {
                effect = ApiSource.GetController(effectName, null) as EffectController;
            }

            if (effect == null)
            {
                return null;
            }

            // Activation places the effect at the given position and rotation before the parents
            // are attached.
            effect.Active(position, rotation);
            effect.SetTransParent(transParent);
            effect.SetEntityParent(entityParent);

            return effect;
        }
        
        /// <summary>
        /// 创建线型特效
        /// 主要用于攻击型特效
        /// </summary>
        public static LineEffectController CreateLineEffect(string effectName, Vector3 position = default, Quaternion rotation = default, Transform transParent = null, GameEntity entityParent = null)
        {
            if (effectName.Equals(string.Empty))
            {
                Log.Error("ApiEffect.CreateEffect effectName is empty : " + effectName);
                return null;
            }

            // The cast yields null when the controller under this name is not a
            // LineEffectController, and null is then returned.
            LineEffectController effectcontroller = ApiSource.GetController(effectName, null) as LineEffectController;
            if (effectcontroller == null)
            {
                return null;
            }
            effectcontroller.Active(position, rotation);
            effectcontroller.SetTransParent(transParent);
            effectcontroller.SetEntityParent(entityParent);
            return effectcontroller;
        }

        public static EffectController CreateAlertCircle(float duration, Vector3 position, Vector2 direction, float radius, Transform transParent = null, GameEntity entityParent = null)
        {
            EffectController effect = ApiSource.GetController(EFFECT_NAME_ALERT_CIRCLE, null) as EffectController;
            // Unlike CreateEffect, duration, scale and parents are all set before Active, which
            // receives a rotation made from the 2D direction.
            effect.SetDuration(duration, true);
            // The single radius value is the circle's scale.
            effect.SetScale(radius);
            effect.SetTransParent(transParent);
            effect.SetEntityParent(entityParent);
            effect.Active(position, direction.Vec2ToQuaternion());
            return effect;
        }
        
        public static EffectController CreateAlertRect(float duration, Vector3 position, Vector2 direction, float width, float height, Transform transParent = null, GameEntity entityParent = null)
        {
            EffectController effect = ApiSource.GetController(EFFECT_NAME_ALERT_RECT, null) as EffectController;
            effect.SetDuration(duration, true);
            // The rectangle is scaled by height first and width second.
            effect.SetScale(height,width);
            effect.SetTransParent(transParent);
            effect.SetEntityParent(entityParent);
            effect.Active(position, direction.Vec2ToQuaternion());
            return effect;
        }
    }
}
