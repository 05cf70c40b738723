/// <summary>
/// A pooled effect; EffectSpawner keeps one template per key.
/// </summary>
public class EffectController : PooledObject
{
	public EffectKey effectKey;
}

/// <summary>
/// Effect ids; each name is also the effect's resource under "effects/".
/// </summary>
public enum EffectKey
{
	RocketExplosion,
	BulletExplosion1,
	BulletExplosion2,
	BulletExplosion3,
	BulletExplosion4,
	MonsterExplosion1,
	MonsterExplosion2,
	MonsterExplosion3,
	MonsterExplosion4,
	Smudge1,
	TiresMark
}
