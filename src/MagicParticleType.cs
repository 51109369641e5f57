/// <summary>
/// Names two particle kinds: CoinParticle is 0 and BombParticle is 1.
/// </summary>
public enum MagicParticleType
{
	CoinParticle,
	BombParticle
}
