/*
 * Resumes a paused game on click: clears the shared pause flag, plays the click sound, then hides
 * the pause panel.
 */
using General;
using UnityEngine;
using MyCustom;
using GalaxyDefenseII;

public class ButtonResume : CustomMonoBehaviour
{
  private void OnClick()
  {
    StaticVariables.Instance.GamePause = false;
    SoundManager.Instance.PlayClick1();
    RemovePause();
  }

  private void RemovePause()
  {
    GamePlay.Instance.pausePanel.gameObject.SetActive(false);
  }
}
