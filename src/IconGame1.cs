using UnityEngine;

public class IconGame1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
		#if UNITY_ANDROID 
		Application.OpenURL("market://details?id=com.Pelvetro.TowerDefense");
		#else 
		Application.OpenURL("https://itunes.apple.com/app/id895185136");
		#endif
	}
}
