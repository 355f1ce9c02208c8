/*
 * OrbitCnf is an immutable record keyed by a string. The constructor reads two vectors, one flag
 * and seven floats in sequence from a Luban.ByteBuf.
 */
namespace GameConfig
{
	public sealed class OrbitCnf : Luban.BeanBase
	{
		public OrbitCnf(Luban.ByteBuf _buf) 
		{
			Key = _buf.ReadString();
			// Pos and Offset each take one vector2 record and convert it through
			// Luban.ExternalTypeUtil.NewVector2.
			Pos = Luban.ExternalTypeUtil.NewVector2( vector2.Deserializevector2(_buf) );
			Offset = Luban.ExternalTypeUtil.NewVector2( vector2.Deserializevector2(_buf) );
			AngleRange = _buf.ReadFloat();
			// The bool FollowForward sits between AngleRange and AngleOffset, so moving its read
			// would shift every float after it.
			FollowForward = _buf.ReadBool();
			AngleOffset = _buf.ReadFloat();
			SpeedDir = _buf.ReadFloat();
			Radius = _buf.ReadFloat();
			Speed = _buf.ReadFloat();
			RootSlerp = _buf.ReadFloat();
			LocalSlerp = _buf.ReadFloat();
		}

		public static OrbitCnf DeserializeOrbitCnf(Luban.ByteBuf _buf)
		{
			return new GameConfig.OrbitCnf(_buf);
		}

		public readonly string Key;
		public readonly UnityEngine.Vector2 Pos;
		public readonly UnityEngine.Vector2 Offset;
		public readonly float AngleRange;
		public readonly bool FollowForward;
		public readonly float AngleOffset;
		public readonly float SpeedDir;
		public readonly float Radius;
		public readonly float Speed;
		public readonly float RootSlerp;
		public readonly float LocalSlerp;
   
   
		public const int __ID__ = 1245417681;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		/// <summary>
		/// Vector fields print through UnityEngine.Vector2's own ToString, and floats in the
		/// current culture's format.
		/// </summary>
		public override string ToString()
		{
			return "{ "
			+ "key:" + Key + ","
			+ "pos:" + Pos + ","
			+ "offset:" + Offset + ","
			+ "angleRange:" + AngleRange + ","
			+ "followForward:" + FollowForward + ","
			+ "angleOffset:" + AngleOffset + ","
			+ "speedDir:" + SpeedDir + ","
			+ "radius:" + Radius + ","
			+ "speed:" + Speed + ","
			+ "rootSlerp:" + RootSlerp + ","
			+ "localSlerp:" + LocalSlerp + ","
			+ "}";
		}
	}
}
