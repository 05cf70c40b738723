/*
 * Plays the shared click sound when clicked and does nothing else.
 */
using UnityEngine;
using MyCustom;
using PlatformPackage;

namespace GalaxyDefenseII
{
  public class ButtonAdd : MonoBehaviour
  {
    private void OnClick()
    {
      SoundManager.Instance.PlayClick1();
    }
  }
}
