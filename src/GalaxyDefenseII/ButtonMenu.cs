/*
 * Leaves gameplay on click: unpauses, plays the click sound, asks the loading object's DoorControl
 * to close toward "mission", then hides the pause panel.
 */
using UnityEngine;
using MyCustom;
using GalaxyDefenseII;

namespace GalaxyDefenseII
{
  public class ButtonMenu : CustomMonoBehaviour
  {
    public bool isOver;

    private void OnClick()
    {
      General.StaticVariables.Instance.GamePause = false;
      SoundManager.Instance.PlayClick1();
      GamePlay.Instance.loading.GetComponent<DoorControl>().CloseTheDoor("mission");
      GamePlay.Instance.pausePanel.gameObject.SetActive(false);
    }

    private void CallMenu()
    {

    }
  }
}
