/// <summary>
/// Developer switches.
/// </summary>
public class TestConfig : Singleton<TestConfig>
{
	/// <summary>Treats every mission as passed on the mission map.</summary>
	public bool UnlockAllMaps = false;
}
