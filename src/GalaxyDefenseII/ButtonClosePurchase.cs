/*
 * Closes the purchase popup on click and ignores clicks until the door transition has finished
 * opening. It then resumes play and destroys the assigned popup object.
 */
using General;
using UnityEngine;
using UnityEngine.SceneManagement;
using MyCustom;
using PlatformPackage;
using GalaxyDefenseII;

namespace GalaxyDefenseII
{
  public class ButtonClosePurchase : CustomMonoBehaviour
  {
    public GameObject popup;

    public void OnClick()
    {
      // Clicks made before DoorControl reports the door fully open are dropped, with no sound.
      if (!DoorControl.Instance.isDoneOpen) return;
      SoundManager.Instance.PlayClick1();
      ClosePurchase();
    }

    private void ClosePurchase()
    {
      string activeScene = SceneManager.GetActiveScene().name;
      if ("menu" == activeScene)
      {
        // The menu's buttons are re-enabled only when the active scene is named "menu".
        GameObject.Find("menu").GetComponent<Menu>().SetEnableButtons(true);
      }
      StaticVariables.Instance.GamePause = false;
      // The time scale comes from StaticVariables.TimeScale, not from a fixed value.
      Time.timeScale = StaticVariables.Instance.TimeScale;
      Destroy(popup);
    }
  }
}
