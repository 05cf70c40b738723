/*
 * Plays a click sound on click, then after half a second asks the platform layer to open its
 * achievement screen.
 */
using MyCustom;
using PlatformPackage;

public class ButtonAchievement : CustomMonoBehaviour {
	#region MonoBehaviour
	void OnClick()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
		CustomInvoke (Action, 0.5f);
	}
	#endregion

	#region PublicMethod

	#endregion

	#region PrivateMethod

	void Action(){
		Singleton<PlatformEvent>.Instance.OpenAchievementUI ();
	}
	#endregion

}
