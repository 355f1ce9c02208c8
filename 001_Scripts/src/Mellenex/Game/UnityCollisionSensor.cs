/*
 * Turns Unity physics collisions into battle events. OnCollisionEnter skips colliders outside
 * layers 11 and 12, looks up a GameEntity by the collider's instance id and, if one is found,
 * sends OnEnemyCollisionEnter.
 */
using System;
using UnityEngine;
using Mellenex.Api;
using GameConfig;
using Object = UnityEngine.Object;

namespace Mellenex.Game
{

    public class UnityCollisionSensor:MonoBehaviour
    {
        /// <summary>
        /// Public and never set here, so it must be assigned before collisions arrive; it is sent
        /// as the event's first argument.
        /// </summary>
        public int ownerId;
        private void OnCollisionEnter(Collision other)
        {
            int layer = other.collider.gameObject.layer;
            
            if(layer != 12 && layer != 11)
                return;
            GameEntity controller = Mellenex.Api.ApiWorld.GetEntityByColliderId(other.collider.GetInstanceID());
            if(controller != null)
            {
                Mellenex.Api.ApiBattle.SendBattleEvt(MellenexEvtId.OnEnemyCollisionEnter,ownerId,other,controller);
            }
        }
    }
}
