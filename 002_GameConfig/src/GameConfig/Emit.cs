/*
 * Holds one emission definition: models and effects to show, how the emitted object is placed and
 * turned at spawn and while following, its size, speed, lifetime and laser length, a camp
 * relation, attached scripts, and a fire count with intervals, rotations and moves. The
 * constructor reads all thirty fields from a Luban ByteBuf in a fixed order that mixes scalars,
 * int-to-enum casts, nested vector2 records and count-prefixed lists. DeserializeEmit wraps the
 * constructor, ResolveRef does nothing, and ToString prints each list through CollectionToString.
 */
using System.Collections.Generic;
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class Emit :  Luban.BeanBase 
    {
        /// <summary>
        /// Each list read takes a count from ReadSize, caps it at _buf.Size, then reads that many
        /// elements, so a zero count comes back as an empty List, not null. Because elements are
        /// read strictly in sequence, adding, removing or reordering any read misaligns every field
        /// after it.
        /// </summary>
        public Emit(Luban.ByteBuf _buf) 
        {
            Id = _buf.ReadInt();
            {int n6 = System.Math.Min(_buf.ReadSize(), _buf.Size);Model = new System.Collections.Generic.List<string>(n6);for(var i6 = 0 ; i6 < n6 ; i6++) { string _e6;  _e6 = _buf.ReadString();  Model.Add(_e6);}}
            {int n7 = System.Math.Min(_buf.ReadSize(), _buf.Size);HitEffect = new System.Collections.Generic.List<string>(n7);for(var i7 = 0 ; i7 < n7 ; i7++) { string _e7;  _e7 = _buf.ReadString();  HitEffect.Add(_e7);}}
            {int n8 = System.Math.Min(_buf.ReadSize(), _buf.Size);DeathEffect = new System.Collections.Generic.List<string>(n8);for(var i8 = 0 ; i8 < n8 ; i8++) { string _e8;  _e8 = _buf.ReadString();  DeathEffect.Add(_e8);}}
            // Model, HitEffect and DeathEffect, read just above, can each hold several prefab
            // names; nothing here requires them to have the same length.
            Optimize = _buf.ReadBool();
            // DmgRate, read here, and DamageRate, read after Scripts, are two separate stored
            // values at different positions in the record.
            DmgRate = _buf.ReadFloat();
            // InitPos and FollowPos share the PosMod enum, and InitDir and FollowDir share
            // DirMode; the ints are cast without validation, so values outside the declared
            // members are kept as they are.
            InitPos = (GameConfig.emit.PosMod)_buf.ReadInt();
            InitDir = (GameConfig.emit.DirMode)_buf.ReadInt();
            FollowPos = (GameConfig.emit.PosMod)_buf.ReadInt();
            FollowDir = (GameConfig.emit.DirMode)_buf.ReadInt();
            // Position and LocalPos, and later FireMove and FireMoveLocal, each consume one whole
            // vector2 record, which is converted to UnityEngine.Vector2 by copying X and Y.
            Position = Luban.ExternalTypeUtil.NewVector2(vector2.Deserializevector2(_buf));
            Angle = _buf.ReadFloat();
            LocalPos = Luban.ExternalTypeUtil.NewVector2(vector2.Deserializevector2(_buf));
            {int n16 = System.Math.Min(_buf.ReadSize(), _buf.Size);LocalAngle = new System.Collections.Generic.List<float>(n16);for(var i16 = 0 ; i16 < n16 ; i16++) { float _e16;  _e16 = _buf.ReadFloat();  LocalAngle.Add(_e16);}}
            Anchor = _buf.ReadString();
            {int n17 = System.Math.Min(_buf.ReadSize(), _buf.Size);Size = new System.Collections.Generic.List<float>(n17);for(var i17 = 0 ; i17 < n17 ; i17++) { float _e17;  _e17 = _buf.ReadFloat();  Size.Add(_e17);}}
            {int n18 = System.Math.Min(_buf.ReadSize(), _buf.Size);Speed = new System.Collections.Generic.List<float>(n18);for(var i18 = 0 ; i18 < n18 ; i18++) { float _e18;  _e18 = _buf.ReadFloat();  Speed.Add(_e18);}}
            // Size and Speed, read above, have whatever length the data gives; a row holding only
            // two speed values makes Speed[2] throw ArgumentOutOfRangeException, so indexing code
            // has to check Count first.
            LifeTime = _buf.ReadFloat();
            LaserLength = _buf.ReadFloat();
            // CampType is an unchecked cast to CampRelation, like the other enum fields.
            CampType = (GameConfig.emit.CampRelation)_buf.ReadInt();
            {int n21 = System.Math.Min(_buf.ReadSize(), _buf.Size);Scripts = new System.Collections.Generic.List<string>(n21);for(var i21 = 0 ; i21 < n21 ; i21++) { string _e21;  _e21 = _buf.ReadString();  Scripts.Add(_e21);}}
            DamageRate = _buf.ReadFloat();
            // FireCount is a plain int and is not tied to the lengths of FireInterval, FireRot or
            // FireRotLocal, which are read next and may each differ in length.
            FireCount = _buf.ReadInt();
            {int n22 = System.Math.Min(_buf.ReadSize(), _buf.Size);FireInterval = new System.Collections.Generic.List<float>(n22);for(var i22 = 0 ; i22 < n22 ; i22++) { float _e22;  _e22 = _buf.ReadFloat();  FireInterval.Add(_e22);}}
            {int n23 = System.Math.Min(_buf.ReadSize(), _buf.Size);FireRot = new System.Collections.Generic.List<float>(n23);for(var i23 = 0 ; i23 < n23 ; i23++) { float _e23;  _e23 = _buf.ReadFloat();  FireRot.Add(_e23);}}
            {int n24 = System.Math.Min(_buf.ReadSize(), _buf.Size);FireRotLocal = new System.Collections.Generic.List<float>(n24);for(var i24 = 0 ; i24 < n24 ; i24++) { float _e24;  _e24 = _buf.ReadFloat();  FireRotLocal.Add(_e24);}}
            // FireMove and FireMoveLocal are the last two vector2 records; LockTarget and
            // HitResetInterval follow as the final bool and float.
            FireMove = Luban.ExternalTypeUtil.NewVector2(vector2.Deserializevector2(_buf));
            FireMoveLocal = Luban.ExternalTypeUtil.NewVector2(vector2.Deserializevector2(_buf));
            LockTarget = _buf.ReadBool();
            HitResetInterval = _buf.ReadFloat();
        }

        public static Emit DeserializeEmit(Luban.ByteBuf _buf)
        {
            return new GameConfig.Emit(_buf);
        }
        public readonly int Id;
        /// <summary>
        /// 显示预制体
        /// </summary>
        public readonly System.Collections.Generic.List<string> Model;
        /// <summary>
        /// 命中显示预制体
        /// </summary>
        public readonly System.Collections.Generic.List<string> HitEffect;
        /// <summary>
        /// 死亡显示预制体
        /// </summary>
        public readonly System.Collections.Generic.List<string> DeathEffect;
        /// <summary>
        /// 优化预制体
        /// </summary>
        public readonly bool Optimize;
        /// <summary>
        /// 伤害倍率
        /// </summary>
        public readonly float DmgRate;
        /// <summary>
        /// 初始位置
        /// </summary>
        public readonly GameConfig.emit.PosMod InitPos;
        /// <summary>
        /// 初始角度
        /// </summary>
        public readonly GameConfig.emit.DirMode InitDir;
        /// <summary>
        /// 跟随位置
        /// </summary>
        public readonly GameConfig.emit.PosMod FollowPos;
        /// <summary>
        /// 跟随角度
        /// </summary>
        public readonly GameConfig.emit.DirMode FollowDir;
        /// <summary>
        /// 发射基础位置(相对发射点)
        /// </summary>
        public readonly UnityEngine.Vector2 Position;
        /// <summary>
        /// 发射基础角度(相对发射点)
        /// </summary>
        public readonly float Angle;
        /// <summary>
        /// 本地位置(根节点)
        /// </summary>
        public readonly UnityEngine.Vector2 LocalPos;
        /// <summary>
        /// 本地旋转(根节点)
        /// </summary>
        public readonly System.Collections.Generic.List<float> LocalAngle;
        /// <summary>
        /// 节点偏移
        /// </summary>
        public readonly string Anchor;
        /// <summary>
        /// 尺寸 长宽
        /// </summary>
        public readonly System.Collections.Generic.List<float> Size;
        /// <summary>
        /// 子弹速度 0:初速度 1:加速度 2:末速度 负值为永久变速
        /// </summary>
        public readonly System.Collections.Generic.List<float> Speed;
        /// <summary>
        /// 生存时间
        /// </summary>
        public readonly float LifeTime;
        /// <summary>
        /// 激光长度
        /// </summary>
        public readonly float LaserLength;
        /// <summary>
        /// 阵营关系
        /// </summary>
        public readonly GameConfig.emit.CampRelation CampType;
        /// <summary>
        /// Script names in stored order; an empty list means none are attached.
        /// </summary>
        public readonly System.Collections.Generic.List<string> Scripts;
        public readonly float DamageRate;
        public readonly int FireCount;
        public readonly System.Collections.Generic.List<float> FireInterval;
        public readonly System.Collections.Generic.List<float> FireRot;
        public readonly System.Collections.Generic.List<float> FireRotLocal;
        public readonly UnityEngine.Vector2 FireMove;
        public readonly UnityEngine.Vector2 FireMoveLocal;
        /// <summary>
        /// 锁定目标生成
        /// </summary>
        public readonly bool LockTarget;
        /// <summary>
        /// 命中重置时间
        /// </summary>
        public readonly float HitResetInterval;

        /// <summary>
        /// Differs from the __ID__ of every other bean in these files, so GetTypeId can tell an
        /// Emit apart from them.
        /// </summary>
        public const int __ID__ = 2163699;

        public override int GetTypeId()
        {
            return __ID__;
        }

        public void ResolveRef(Tables tables)
        {
        }

        public override string ToString()
        {
            // Vector2 fields print through their own ToString and list fields as [a,b,...]; like
            // the other beans' output, the string ends with ",}".
            return "{ "
            + "id:" + Id + ","
            + "model:" + Luban.StringUtil.CollectionToString(Model) + ","
            + "hitEffect:" + Luban.StringUtil.CollectionToString(HitEffect) + ","
            + "deathEffect:" + Luban.StringUtil.CollectionToString(DeathEffect) + ","
            + "optimize:" + Optimize + ","
            + "dmgRate:" + DmgRate + ","
            + "initPos:" + InitPos + ","
            + "initDir:" + InitDir + ","
            + "followPos:" + FollowPos + ","
            + "followDir:" + FollowDir + ","
            + "position:" + Position + ","
            + "angle:" + Angle + ","
            + "localPos:" + LocalPos + ","
            + "localAngle:" + Luban.StringUtil.CollectionToString(LocalAngle) + ","
            + "anchor:" + Anchor + ","
            + "size:" + Luban.StringUtil.CollectionToString(Size) + ","
            + "speed:" + Luban.StringUtil.CollectionToString(Speed) + ","
            + "lifeTime:" + LifeTime + ","
            + "laserLength:" + LaserLength + ","
            + "campType:" + CampType + ","
            + "scripts:" + Luban.StringUtil.CollectionToString(Scripts) + ","
            + "damageRate:" + DamageRate + ","
            + "fireCount:" + FireCount + ","
            + "fireInterval:" + Luban.StringUtil.CollectionToString(FireInterval) + ","
            + "fireRot:" + Luban.StringUtil.CollectionToString(FireRot) + ","
            + "fireRotLocal:" + Luban.StringUtil.CollectionToString(FireRotLocal) + ","
            + "fireMove:" + FireMove + ","
            + "fireMoveLocal:" + FireMoveLocal + ","
            + "lockTarget:" + LockTarget + ","
            + "hitResetInterval:" + HitResetInterval + ","
            + "}";
        }
    }
}
