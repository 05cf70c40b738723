/*
 * Moves to the next mission 0.2 seconds after a click by running NextMission through CustomInvoke.
 */
using General;
using MyCustom;
using UnityEngine;

namespace GalaxyDefenseII
{
  public class ButtonNextMission : CustomMonoBehaviour
  {
    private void OnClick()
    {
      CustomInvoke(NextMission, 0.2f);
    }

    private void NextMission()
    {
      StaticVariables.Instance.GamePause = false;
      StaticVariables.Instance.TimeScale = 1;
      // The game speed is reset to 1 and the mission counter raised before the door closes toward
      // "gamePlay".
      StaticVariables.Instance.CurrentMission += 1;
      GamePlay.Instance.loading.GetComponent<DoorControl>().CloseTheDoor("gamePlay");
    }
  }
}
