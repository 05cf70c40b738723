/// <summary>
/// Monster tables for 25 types, 0-based: 1–10 plain, 11–20 turn into 21–25 when killed.
/// </summary>
public class Monster : Singleton<Monster>
{
	/// <summary>
	/// All three tables take the 0-based type. Index 0 gives value 5, speed 0.5 and 200 HP; index
	/// 24 gives value 33, speed 2 and 3000 HP.
	/// </summary>
	private readonly int[] values = {
		5, 6, 7, 8, 9, 10, 11, 12, 13, 14,
		15, 16, 17, 18, 19, 20, 21, 22, 23, 24,
		25, 27, 29, 31, 33
	};
	private readonly float[] velocities = {
		0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f, 1.4f,
		0.8f, 0.85f, 0.9f, 0.95f, 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f,
		1.6f, 1.7f, 1.8f, 1.9f, 2f
	};
	private readonly int[] totalHps = {
		200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100,
		1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2100,
		2200, 2400, 2600, 2800, 3000
	};

	public int GetValue (int i)
	{
		return values [i];
	}

	public float GetVelocity (int i)
	{
		return velocities [i];
	}

	public int GetTotalHp (int i)
	{
		// An index outside 0–24 throws IndexOutOfRangeException.
		return totalHps [i];
	}
}
