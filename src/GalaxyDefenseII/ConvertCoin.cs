/*
 * Tracks a gem amount that Add and Subtract keep between 0 and the player's total gems, and
 * mirrors it on the slider as a fraction of that total. Clicking spends those gems and credits the
 * coin amount.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using General;
using UnityEngine;

namespace GalaxyDefenseII
{
  public class ConvertCoin : MonoBehaviour
  {
    public UILabel labGem;
    public UILabel labCoin;
    public UISlider slider;
    private ObscuredInt gem;
    private ObscuredInt coin;

    private void OnClick()
    {
      StaticVariables.Instance.GemDecease(gem);
      StaticVariables.Instance.TotalMoney += coin;
    }

    public void Add()
    {
      if (gem < StaticVariables.Instance.TotalGem)
      {
        gem++;
        // Example: 3 gems out of 12 puts the slider at 0.25.
        slider.value = (float)gem / StaticVariables.Instance.TotalGem;
      }

    }

    public void Subtract()
    {
      if (gem > 0)
      {
        gem--;
        slider.value = (float)gem / StaticVariables.Instance.TotalGem;
      }
    }
  }
}
