/// <summary>
/// Cannon tables. Range and price take the 0-based type; damage and freeze time take
/// (level - 1) * 6 + (type - 1) for 6 types by 5 levels.
/// </summary>
public class Cannon : Singleton<Cannon>
{
	private readonly float[] ranges = { 2.2f, 2.5f, 2.8f, 3.1f, 3.5f, 4f };
	private readonly int[] prices = { 50, 80, 120, 170, 230, 300 };
	private readonly int[] dames = {
		20, 30, 40, 55, 70, 90,
		30, 45, 60, 80, 105, 135,
		40, 60, 80, 110, 140, 180,
		50, 75, 100, 135, 175, 225,
		60, 90, 120, 165, 210, 270
	};
	// Only type 3 (the third column) freezes.
	private readonly float[] timeFreezes = {
		0, 0, 0.5f, 0, 0, 0,
		0, 0, 0.75f, 0, 0, 0,
		0, 0, 1f, 0, 0, 0,
		0, 0, 1.25f, 0, 0, 0,
		0, 0, 1.5f, 0, 0, 0
	};
	private const int dameBom = 300;

	public float GetRange (int i)
	{
		return ranges [i];
	}

	public int GetPrice (int i)
	{
		return prices [i];
	}

	public int GetDame (int i)
	{
		return dames [i];
	}

	public float GetTimeFreeze (int i)
	{
		return timeFreezes [i];
	}

	public int GetDameBom ()
	{
		return dameBom;
	}
}
