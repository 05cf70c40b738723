/*
 * Exchanges gems for coins in a popup: Add, Subtract and the slider's OnChange set a gem amount
 * between 0 and TotalGem, and Update recomputes coins at 30 per gem and refreshes both labels
 * every frame. A click spends the gems, credits the coins, unpauses, restores the time scale and
 * destroys the popup.
 */
using General;
using UnityEngine;
using MyCustom;
using PlatformPackage;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;
using GalaxyDefenseII;

namespace GalaxyDefenseII
{
  public class PurchaseOK : MonoBehaviour
  {
    public GameObject popup;
    public UILabel labGem;

    public UILabel labCoin;
    public UISlider slider;
    private ObscuredInt gem;
    private ObscuredInt coin;

    void Start()
    {
      // Starts anti-cheat detection of obscured values, with an empty callback.
      ObscuredCheatingDetector.StartDetection(PhatHienTreTrau);
      slider.value = 0;
    }

    private void PhatHienTreTrau()
    {
    }

    private void Update()
    {
      // Example: 7 gems gives 210 coins.
      coin = gem * 30;
      labGem.text = gem.ToString();
      labCoin.text = coin.ToString();
    }

    private void OnClick()
    {
      // Clicks are ignored until the door has finished opening.
      if (!DoorControl.Instance.isDoneOpen) return;
      SoundManager.Instance.PlayClick1();
      StaticVariables.Instance.GemDecease(gem);
      StaticVariables.Instance.TotalMoney += coin;
      StaticVariables.Instance.GamePause = false;
      Time.timeScale = StaticVariables.Instance.TimeScale;
      Destroy(popup);
    }

    public void Add()
    {
      if (gem < StaticVariables.Instance.TotalGem)
      {
        gem += 1;
        slider.value = (float)gem / StaticVariables.Instance.TotalGem;
      }
    }

    public void Subtract()
    {
      if (gem > 0)
      {
        gem -= 1;
        slider.value = (float)gem / StaticVariables.Instance.TotalGem;
      }
    }

    public void OnChange()
    {
      // The slider fraction is turned into gems and truncated: 0.5 of 13 gems gives 6.
      gem = (int)(StaticVariables.Instance.TotalGem * slider.value);
    }
  }
}
