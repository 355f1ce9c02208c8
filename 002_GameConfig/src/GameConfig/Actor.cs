/*
 * Holds one actor configuration row decoded from a Luban ByteBuf: the constructor reads eighteen
 * fields in a fixed order, DeserializeActor wraps it, GetTypeId reports __ID__, ResolveRef does
 * nothing and ToString prints every field. The fields are readonly, but Skills is a List whose
 * contents can still be changed through that reference.
 */
using System.Collections.Generic;
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class Actor :  Luban.BeanBase 
    {
        /// <summary>
        /// Each Read advances the buffer, so these lines must match the serialized field order;
        /// moving or inserting one shifts every later field onto the wrong bytes.
        /// </summary>
        public Actor(Luban.ByteBuf _buf) 
        {
            Id = _buf.ReadInt();
            Name = _buf.ReadString();
            Model = _buf.ReadString();
            // Unchecked cast: an int that matches no declared ActorType member is kept as is,
            // since C# enum casts do not validate the value.
            ActorType = (GameConfig.actor.ActorType)_buf.ReadInt();
            {int n10 = System.Math.Min(_buf.ReadSize(), _buf.Size);Skills = new System.Collections.Generic.List<int>(n10);for(var i10 = 0 ; i10 < n10 ; i10++) { int _e10;  _e10 = _buf.ReadInt();  Skills.Add(_e10);}}
            // Skills, read just above, takes its count from ReadSize capped at _buf.Size, so a
            // count of 500 with a Size of 40 reads 40 ints; a zero count gives an empty list, not
            // null.
            DownTime = _buf.ReadFloat();
            ShowHud = _buf.ReadBool();
            Weapon = _buf.ReadInt();
            LootRate = _buf.ReadFloat();
            ExpRate = _buf.ReadFloat();
            HpBase = _buf.ReadFloat();
            SpeedBase = _buf.ReadFloat();
            AtkBase = _buf.ReadFloat();
            TouchAtk = _buf.ReadFloat();
            TurnSpeedBase = _buf.ReadFloat();
            AtkRangeBase = _buf.ReadFloat();
            LootRange = _buf.ReadFloat();
            PushResistance = _buf.ReadFloat();
        }

        public static Actor DeserializeActor(Luban.ByteBuf _buf)
        {
            return new GameConfig.Actor(_buf);
        }
        public readonly int Id;
        /// <summary>
        /// 单位名称
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// 动画模型
        /// </summary>
        public readonly string Model;
        /// <summary>
        /// 单位类型
        /// </summary>
        public readonly GameConfig.actor.ActorType ActorType;
        /// <summary>
        /// 技能ID
        /// </summary>
        public readonly System.Collections.Generic.List<int> Skills;
        /// <summary>
        /// 死亡时停留
        /// </summary>
        public readonly float DownTime;
        /// <summary>
        /// 显示Hud
        /// </summary>
        public readonly bool ShowHud;
        /// <summary>
        /// 武器数据
        /// </summary>
        public readonly int Weapon;
        /// <summary>
        /// 掉落概率
        /// </summary>
        public readonly float LootRate;
        /// <summary>
        /// 经验倍率
        /// </summary>
        public readonly float ExpRate;
        /// <summary>
        /// 基础血量
        /// </summary>
        public readonly float HpBase;
        /// <summary>
        /// 基础速度
        /// </summary>
        public readonly float SpeedBase;
        /// <summary>
        /// 基础伤害
        /// </summary>
        public readonly float AtkBase;
        /// <summary>
        /// 基础碰撞伤害
        /// </summary>
        public readonly float TouchAtk;
        /// <summary>
        /// 基础转向速度
        /// </summary>
        public readonly float TurnSpeedBase;
        /// <summary>
        /// 基础攻击范围(大于武器最大射程才算接敌)
        /// </summary>
        public readonly float AtkRangeBase;
        /// <summary>
        /// 拾取范围
        /// </summary>
        public readonly float LootRange;
        /// <summary>
        /// 抗推开率
        /// </summary>
        public readonly float PushResistance;

        /// <summary>
        /// Constant returned by GetTypeId; each bean type in these files carries a different value.
        /// </summary>
        public const int __ID__ = 63093205;

        public override int GetTypeId()
        {
            return __ID__;
        }

        /// <summary>
        /// Does nothing: Skills and Weapon stay raw int ids and are not linked to other table
        /// entries here.
        /// </summary>
        public void ResolveRef(Tables tables)
        {
        }

        /// <summary>
        /// Lists name:value pairs with a comma after each one, including the last, e.g. "{
        /// id:3,...,skills:[10,11],...,pushResistance:0.5,}".
        /// </summary>
        public override string ToString()
        {
            return "{ "
            + "id:" + Id + ","
            + "name:" + Name + ","
            + "model:" + Model + ","
            + "actorType:" + ActorType + ","
            + "skills:" + Luban.StringUtil.CollectionToString(Skills) + ","
            + "downTime:" + DownTime + ","
            + "showHud:" + ShowHud + ","
            + "weapon:" + Weapon + ","
            + "lootRate:" + LootRate + ","
            + "expRate:" + ExpRate + ","
            + "hpBase:" + HpBase + ","
            + "speedBase:" + SpeedBase + ","
            + "atkBase:" + AtkBase + ","
            + "touchAtk:" + TouchAtk + ","
            + "turnSpeedBase:" + TurnSpeedBase + ","
            + "atkRangeBase:" + AtkRangeBase + ","
            + "lootRange:" + LootRange + ","
            + "pushResistance:" + PushResistance + ","
            + "}";
        }
    }
}
