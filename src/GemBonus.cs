/*
 * Counts a mission's gem reward up on screen after a 1 s delay, adding one gem to TotalGem and to
 * the label about every 0.08 s. Once the count is reached it saves the gems and enables the
 * colliders of the given buttons.
 */
using General;
using UnityEngine;

public class GemBonus : MonoBehaviour
{
	private int gemBonus;
	private int countGem;
	private float countTime;
	private float delayTime = 0.08f;
	private bool isReady;
	private bool isEnableButton;

	[SerializeField] private GameObject[] buttons;

	private void Start()
	{
		int star = StaticVariables.Instance.Star;
		int mission = StaticVariables.Instance.CurrentMission;
		gemBonus = StarToGem(mission, star);
		Invoke("Ready", 1f);
	}

	private int StarToGem(int mission, int star)
	{
		// The full reward is 5 + 2 × mission; 2 stars give 70% and fewer give 50%, truncated, so
		// mission 4 gives 13, 9 or 6.
		int fullReward = 5 + mission * 2;
		int result;
		if (star == 3)
		{
			result = fullReward;
		}
		else if (star == 2)
		{
			result = (int)(fullReward * 0.7f);
		}
		else
		{
			result = (int)(fullReward * 0.5f);
		}
		return result;
	}

	private void Ready()
	{
		isReady = true;
	}

	private void Update()
	{
		if (countGem >= gemBonus)
		{
			StaticVariables.Instance.SaveGem();
			//Enable button
			if (!isEnableButton)
			{
				isEnableButton = true;
				EnableButton();
			}
			return;
		}

		// No counting happens until Ready runs from the Invoke in Start.
		if (!isReady) return;

		// Each tick waits until delayTime has built up, then resets to 0, dropping the spare time.
		if (countTime < delayTime)
		{
			countTime += Time.deltaTime;
		}
		else
		{
			countTime = 0;
			countGem++;
			StaticVariables.Instance.TotalGem++;
			GetComponent<UILabel>().text = "+" + countGem;
		}
	}

	private void EnableButton()
	{
		foreach (var item in buttons)
		{
			item.GetComponent<Collider>().enabled = true;
		}
	}


}
