using PlatformPackage;
using UnityEngine;

/// <summary>
/// Mission-screen manager that exposes the door and target arrow used by the mission buttons. It
/// shows the loading object and reports a "Mission" analytics view.
/// </summary>
public class MissionManager : SingletonMonoBehaviour<MissionManager>
{
	public bool isPurchasePopupEnable;
	public GameObject targetArrow;
	public DoorControl door;
	public GameObject loading;
	public GameObject ratePopup;
	private void Awake(){
		if (!loading.activeSelf) {
			loading.SetActive(true);
		}
		// The rate popup check runs one second after Awake.
		CustomInvoke(ShowRatePopup,1);
	}

	private void Start(){
		Singleton<PlatformPackage.PlatformEvent>.Instance.analyticViewName = "Mission";
		Singleton<PlatformPackage.PlatformEvent>.Instance.analyticView.Invoke();
	}
	public void ShowRatePopup(){
		bool noRate = PlayerPrefs.GetInt ("KEY_NO_RATE", 0) == 1;
		// The popup appears only if the player never chose yes or never, the last mission played
		// was at least 2, and it was won.
		if (!noRate && General.StaticVariables.Instance.CurrentMission >= 2 && General.StaticVariables.Instance.WinMission) {
			Instantiate(ratePopup);
		}
	}

}
