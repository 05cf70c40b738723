/*
 * Holds gameplay scene references: pause panel, door, UI root and shop.
 */
using UnityEngine;

public class GamePlay : SingletonMonoBehaviour<GamePlay>
{
	public GameObject pausePanel;
	/// <summary>The door object.</summary>
	public GameObject loading;
	public GameObject Uiroot1;
	public Shop shopPopup;
}
