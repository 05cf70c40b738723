/*
 * Gem button that shows the gem total every frame and, when clicked, opens the purchase panel once
 * and registers it on the Mision singleton. Mission buttons and the camera ignore input while that
 * panel is registered.
 */
using PlatformPackage;
using UnityEngine;

public class ButtonGetCoinMission : MyCustom.CustomMonoBehaviour
{
	[SerializeField]UILabel labGem;
	/// <summary>
	/// Unity's null check also treats a destroyed panel as null, so another panel can be created
	/// after the first is closed.
	/// </summary>
	GameObject purchasePanel = null;
	
	// Update is called once per frame
	void Update ()
	{
		UpdateGemValue ();
	}

	void UpdateGemValue ()
	{
		if (labGem) {
			labGem.text = General.StaticVariables.Instance.TotalGem.ToString ();
		}
	}

	void OnClick ()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
		if (General.StaticVariables.Instance.GamePause || General.StaticVariables.Instance.GameOver) {
			return;
		}
		// The 0.2 second delay lets the click sound start before the panel appears.
		CustomInvoke (Action, 0.2f);
	}
	
	void Action ()
	{
		
		if (null == purchasePanel) {
			purchasePanel = Instantiate (Resources.Load ("purchase")) as GameObject;
			SingletonMonoBehaviour<GalaxyDefenseII.Mision>.Instance.purchasePanel = purchasePanel;
		}
	}
}
