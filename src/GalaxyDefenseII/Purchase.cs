/*
 * Forwards each shop button to the matching PlatformEvent purchase after a click sound. While it
 * is enabled in the gamePlay scene, Uiroot1 is lifted by 10 units. On disable, Uiroot1 goes back
 * to the origin and the shop popup is shown again. In other scenes, or without a Uiroot1, enabling
 * and disabling do nothing.
 */
using GalaxyDefenseII;
using PlatformPackage;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GalaxyDefenseII
{
  public class Purchase : MonoBehaviour
  {
    public void BuyRemoveAds()
    {
      SoundManager.Instance.PlayClick1();
      PlatformEvent.Instance.BuyRemoveAds();
    }
    public void BuyGem80()
    {
      SoundManager.Instance.PlayClick1();
      PlatformEvent.Instance.BuyGem80();
    }
    public void BuyGem300()
    {
      SoundManager.Instance.PlayClick1();
      PlatformEvent.Instance.BuyGem300();
    }
    public void BuyGem600()
    {
      SoundManager.Instance.PlayClick1();
      PlatformEvent.Instance.BuyGem600();
    }
    public void BuyGem2000()
    {
      SoundManager.Instance.PlayClick1();
      PlatformEvent.Instance.BuyGem2000();
    }
    public void BuyGem5000()
    {
      SoundManager.Instance.PlayClick1();
      PlatformEvent.Instance.BuyGem5000();
    }

    public void OnDisable()
    {
      // The scene name is checked first, so the GamePlay singleton is only touched in gamePlay.
      if (SceneManager.GetActiveScene().name.Equals("gamePlay") && GamePlay.Instance.Uiroot1)
      {
        GamePlay.Instance.Uiroot1.transform.position = new Vector3(0, 0, 0);
        GamePlay.Instance.shopPopup.Show();
      }
    }
    public void OnEnable()
    {
      if (SceneManager.GetActiveScene().name.Equals("gamePlay") && GamePlay.Instance.Uiroot1)
      {
        GamePlay.Instance.Uiroot1.transform.position = new Vector3(0, 10, 0);
      }
    }
  }
}
