using UnityEngine.SceneManagement;

/// <summary>
/// Scene transition door: it opens when the scene starts and closes before the next scene loads.
/// Opening and closing each take moveTime seconds.
/// </summary>
public class DoorControl : SingletonMonoBehaviour<DoorControl>
{
	public bool isDoneOpen;
	private const float moveTime = 0.5f;
	private string nextScene;

	private void Start ()
	{
		CustomInvoke (DoneOpen, moveTime);
	}

	private void DoneOpen ()
	{
		isDoneOpen = true;
	}

	public void CloseTheDoor (string scene)
	{
		isDoneOpen = false;
		nextScene = scene;
		// A close cancels an unfinished opening or an earlier close; the last call wins.
		CustomCancelInvoke ();
		CustomInvoke (DoneClose, moveTime);
	}

	private void DoneClose ()
	{
		SceneManager.LoadScene (nextScene);
	}
}
