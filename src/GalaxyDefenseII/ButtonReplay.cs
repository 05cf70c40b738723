/*
 * Replays on click: unpauses, plays the click sound, closes the door toward "gamePlay" with
 * CurrentMission unchanged, and hides the pause panel.
 */
using General;
using UnityEngine;
using MyCustom;

namespace GalaxyDefenseII
{
  public class ButtonReplay : CustomMonoBehaviour
  {
    private void OnClick()
    {
      StaticVariables.Instance.GamePause = false;
      SoundManager.Instance.PlayClick1();
      GamePlay.Instance.loading.GetComponent<DoorControl>().CloseTheDoor("gamePlay");
      GamePlay.Instance.pausePanel.gameObject.SetActive(false);
    }
  }
}
