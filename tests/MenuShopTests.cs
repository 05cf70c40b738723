/*
 * Drives the menu, shop, popup, pause, mission-end and platform-relay components through the
 * shared test host. Each test loads a scene or builds bare objects with Scenes.Make, advances time
 * with Host.Run or Host.Step, and checks game state, saved prefs and the text the game printed.
 * Many checks bracket a delay between two Run calls, so a value is asserted both just before and
 * just after it should change. Every test ends by requiring that nothing logged an error or
 * exception.
 */
using System.Collections.Generic;
using System.Linq;
using GalaxyDefenseII;
using General;
using PlatformPackage;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class MenuShopTests : GameTest
{
	/// <summary>
	/// Object resolves to UnityEngine.Object here because System is not imported. Each call
	/// instantiates a separate copy of the Resources prefab, so three Spawn calls give three
	/// independent popups.
	/// </summary>
	static GameObject Spawn (string prefab)
	{
		return (GameObject)Object.Instantiate (Resources.Load (prefab));
	}

	/// <summary>
	/// Puts a fresh AudioSource in SoundManager's click1 slot and returns it, so isPlaying on the
	/// result shows whether the next click played, not an earlier one.
	/// </summary>
	static AudioSource NewClick ()
	{
		return SoundManager.Instance.click1 = Scenes.Make ("c").AddComponent<AudioSource> ();
	}

	int Count (string text)
	{
		return Output.Split (text).Length - 1;
	}

	[Fact]
	public void RatePopupButtonsSaveNeverAgainAndClose ()
	{
		Load ("menu");
		// Each button is tried on its own popup. No is checked first, while KEY_NO_RATE is still
		// 0.
		GameObject no = Spawn ("ratePopup"), never = Spawn ("ratePopup"), yes = Spawn ("ratePopup");
		no.GetComponent<RatePopupController> ().OnClickNoButton ();
		// The No popup is still there 0.1 s after the click and gone by 0.22 s, and it leaves
		// KEY_NO_RATE at 0.
		Host.Run (0.1f);
		Assert.True (no);
		Host.Run (0.12f);
		Assert.False (no);
		Assert.Equal (0, PlayerPrefs.GetInt ("KEY_NO_RATE"));
		never.GetComponent<RatePopupController> ().OnClickNeverButton ();
		Assert.Equal (1, PlayerPrefs.GetInt ("KEY_NO_RATE"));
		Assert.DoesNotContain ("OpenURL", Output);
		// Resetting the flag shows that Yes sets it to 1 itself, rather than carrying it over from
		// Never.
		PlayerPrefs.SetInt ("KEY_NO_RATE", 0);
		yes.GetComponent<RatePopupController> ().OnClickYesButton ();
		Assert.Equal (1, PlayerPrefs.GetInt ("KEY_NO_RATE"));
		Assert.Contains ("OpenURL: https://itunes.apple.com/app/id573148655", Output);
		Host.Run (0.22f);
		Assert.False (never);
		Assert.False (yes);
		Assert.Empty (errors);
	}

	[Fact]
	public void GemShopOpensOnePanelAndBuysThroughPlatform ()
	{
		Game.TotalGem = 7;
		Load ("mission");
		Assert.Equal ("7", Find ("gems").GetComponent<UILabel> ().text);
		// The purchase panel appears between 0.1 s and 0.22 s after the click. A second click
		// while it is open must not replace it, so the same object stays in purchasePanel.
		Click ("getCoin");
		Host.Run (0.1f);
		Assert.Null (Find ("purchase(Clone)"));
		Host.Run (0.12f);
		GameObject panel = Find ("purchase(Clone)");
		Assert.Same (panel, Mision.Instance.purchasePanel);
		Click ("getCoin");
		Host.Run (0.3f);
		Assert.Same (panel, Mision.Instance.purchasePanel);
		PlatformStandIn.Attach (PlatformEvent.Instance);
		panel.GetComponent<Purchase> ().BuyGem80 ();
		Assert.Contains ("[platform] buyGem80", Output);
		Assert.Equal (7, Game.TotalGem);
		Object.Destroy (panel);
		Assert.Null (Find ("purchase(Clone)"));
		Assert.Empty (errors);
	}

	[Fact]
	public void PurchaseInGamePlayLiftsUiAndCloseOnlyOnceDoorIsOpen ()
	{
		Load ("gamePlay");
		GameObject ui = GamePlay.Instance.Uiroot1, popup = Spawn ("purchase");
		Renderer shop = GamePlay.Instance.shopPopup.GetComponent<Renderer> ();
		// The shop renderer is switched off here so that the later assert can show closing the
		// purchase popup turns it back on.
		shop.enabled = false;
		// While the purchase popup is up, the gameplay UI root sits at y 10.
		Assert.Equal (10, ui.transform.position.y);
		Game.GamePause = true;
		// A close right after spawning is ignored, and after 0.5 s the close works.
		Click ("close");
		Assert.True (popup);
		Host.Run (0.5f);
		// Saving 2 in Game.TimeScale while the engine is at 0 shows that closing restores
		// Time.timeScale from the saved game value.
		Game.TimeScale = 2;
		Time.timeScale = 0;
		Click ("close");
		Assert.False (popup);
		Assert.False (Game.GamePause);
		Assert.Equal (2, Time.timeScale);
		Assert.Equal (0, ui.transform.position.y);
		Assert.True (shop.enabled);
		Assert.Empty (errors);
	}

	[Fact]
	public void ClosePurchaseInMenuReenablesMenuButtons ()
	{
		Load ("menu");
		Menu menu = Find ("menu").GetComponent<Menu> ();
		// The buttons are disabled first, so the assert shows that closing the popup re-enables
		// every collider in menu.buttons.
		menu.SetEnableButtons (false);
		GameObject popup = Spawn ("purchase");
		Host.Run (0.5f);
		popup.transform.Find ("close").gameObject.SendMessage ("OnClick");
		Assert.False (popup);
		Assert.All (menu.buttons, b => Assert.True (b.GetComponent<Collider> ().enabled));
		Assert.Empty (errors);
	}

	[Fact]
	public void PurchaseOkConvertsGemsToCoinsWithinBounds ()
	{
		// The asserts trace 30 coins per gem. With 4 gems the full slider shows 4 gems and 120
		// coins, and spending 2 gems lifts money from 10 to 70.
		Game.TotalGem = 4;
		Game.TotalMoney = 10;
		Load ("mission");
		GameObject popup = Spawn ("purchase");
		Host.Run (0.5f);
		PurchaseOK ok = popup.transform.Find ("ok").GetComponent<PurchaseOK> ();
		AudioSource click = NewClick ();
		Click ("add");
		Assert.True (click.isPlaying);
		click = NewClick ();
		Click ("sub");
		Assert.True (click.isPlaying);
		// Six Adds against four gems check that the slider clamps at 1. Six Subtracts then clamp
		// it at 0.
		for (int i = 0; i < 6; i++) {
			ok.Add ();
		}
		Host.Step ();
		Assert.Equal (1, ok.slider.value);
		Assert.Equal ("4", ok.labGem.text);
		Assert.Equal ("120", ok.labCoin.text);
		for (int i = 0; i < 6; i++) {
			ok.Subtract ();
		}
		Host.Step ();
		Assert.Equal (0, ok.slider.value);
		// With 4 gems, slider 0.6 shows 2 on the gem label.
		ok.slider.value = 0.6f;
		ok.OnChange ();
		Host.Step ();
		Assert.Equal ("2", ok.labGem.text);
		// Confirming also unpauses, sets Time.timeScale back to the saved 2, and closes the popup.
		Game.GamePause = true;
		Game.TimeScale = 2;
		Click ("ok");
		Assert.Equal (2, Game.TotalGem);
		// A new StaticVariables also reads 2, which shows the spent total was saved and is not
		// only held in the singleton.
		Assert.Equal (2, new StaticVariables ().TotalGem);
		Assert.Equal (70, Game.TotalMoney);
		Assert.False (Game.GamePause);
		Assert.Equal (2, Time.timeScale);
		Assert.False (popup);
		Assert.Empty (errors);
	}

	[Fact]
	public void ConvertCoinAddSubtractBoundsAndSpendsGems ()
	{
		Game.TotalGem = 2;
		// This test is built from bare objects, with no scene. With 2 gems each Add moves the
		// slider by 0.5, so three Adds stop at 1 and three Subtracts stop at 0.
		ConvertCoin convert = Scenes.Make ("convert").AddComponent<ConvertCoin> ();
		convert.slider = Scenes.Make ("slider").AddComponent<UISlider> ();
		for (int i = 0; i < 3; i++) {
			convert.Add ();
		}
		Assert.Equal (1, convert.slider.value);
		for (int i = 0; i < 3; i++) {
			convert.Subtract ();
		}
		Assert.Equal (0, convert.slider.value);
		convert.Add ();
		Assert.Equal (0.5f, convert.slider.value);
		// Clicking at 0.5 spends one of the two gems and writes the new total to KEY_TOTAL_GEM.
		convert.gameObject.SendMessage ("OnClick");
		Assert.Equal (1, Game.TotalGem);
		Assert.Equal (1, PlayerPrefs.GetInt ("KEY_TOTAL_GEM"));
		Assert.Empty (errors);
	}

	[Fact]
	public void PauseMenuResumesReplaysAndGoesToMission ()
	{
		Load ("gamePlay");
		foreach (string button in new[] { "resume", "replay", "menuButton" }) {
			// GamePlay.Instance is read on each pass because replay reloads the scene and destroys
			// the previous instance.
			GamePlay play = GamePlay.Instance;
			play.pausePanel.SetActive (true);
			Game.GamePause = true;
			Click (button);
			Assert.False (Game.GamePause);
			Assert.False (play.pausePanel.activeSelf);
			Host.Run (0.52f);
			// The bool cast uses Unity's destroyed-object check. After 0.52 s only resume leaves
			// the GamePlay alive, and menuButton ends in the mission scene.
			Assert.Equal (button == "resume", (bool)play);
		}
		Assert.Equal ("mission", Scene);
		Assert.Empty (errors);
	}

	[Fact]
	public void MissionEndShowsStarsCountsGemsAndGoesNext ()
	{
		// The mission ends with two earned stars on mission 10 and music off, so the win and lose
		// sources must stay at volume 0.
		Game.Star = 2;
		Game.CurrentMission = 10;
		Game.GameMusic = false;
		Load ("gamePlay");
		// Only the third star starts visible, so the sequence shows the first two lighting one by
		// one and the unearned third being hidden.
		UISprite[] stars = new UISprite[3];
		for (int i = 0; i < 3; i++) {
			stars [i] = Scenes.Make ("star" + i).AddComponent<UISprite> ();
			stars [i].enabled = i == 2;
		}
		Scenes.Make ("stars").AddComponent<ShowStar> ().stars = stars.Select (s => s.transform).ToArray ();
		GameObject button = Scenes.Make ("next");
		Collider collider = button.AddComponent<Collider> ();
		collider.enabled = false;
		GameObject bonus = Scenes.Make ("bonus");
		UILabel label = bonus.AddComponent<UILabel> ();
		bonus.AddComponent<GemBonus> ().Set ("buttons", new[] { button });
		AudioSource win = Scenes.Make ("win").AddComponent<AudioSource> (), lose = Scenes.Make ("lose").AddComponent<AudioSource> ();
		win.gameObject.AddComponent<Win> ();
		lose.gameObject.AddComponent<Lose> ();
		// Star 0 lights between 0.96 s and 1.02 s, star 1 by 1.52 s, and star 2 goes off by 2.02
		// s.
		Host.Run (0.96f);
		Assert.Equal (0, win.volume);
		Assert.Equal (0, lose.volume);
		Assert.False (stars [0].enabled);
		Assert.Equal (0, Game.TotalGem);
		Host.Run (0.06f);
		Assert.True (stars [0].enabled);
		Assert.False (stars [1].enabled);
		Host.Run (0.5f);
		Assert.True (stars [1].enabled);
		Assert.True (stars [2].enabled);
		Host.Run (0.5f);
		Assert.False (stars [2].enabled);
		// The gems count up over time. Partway through the total is between 8 and 16, and after
		// another second it is 17, shown as "+17" and saved. The next button's collider is enabled
		// only once the counting ends.
		Assert.InRange (Game.TotalGem, 8, 16);
		Assert.False (collider.enabled);
		Host.Run (1);
		Assert.Equal (17, Game.TotalGem);
		Assert.Equal ("+17", label.text);
		Assert.Equal (17, PlayerPrefs.GetInt ("KEY_TOTAL_GEM"));
		Assert.True (collider.enabled);

		Game.GamePause = true;
		Game.TimeScale = 0.5f;
		button.AddComponent<ButtonNextMission> ();
		GamePlay play = GamePlay.Instance;
		// The mission number advances between 0.1 s and 0.22 s after the click, along with
		// unpausing and resetting TimeScale to 1. After another 0.52 s, gamePlay has reloaded and
		// the old GamePlay is destroyed.
		Click ("next");
		Host.Run (0.1f);
		Assert.Equal (10, Game.CurrentMission);
		Host.Run (0.12f);
		Assert.Equal (11, Game.CurrentMission);
		Assert.False (Game.GamePause);
		Assert.Equal (1, Game.TimeScale);
		Host.Run (0.52f);
		Assert.False (play);
		Assert.Equal ("gamePlay", Scene);
		Assert.Empty (errors);
	}

	[Fact]
	public void OptionsToggleSoundAndClose ()
	{
		Game.GameSound = false;
		Load ("menu");
		UISprite tick = Find ("tick").GetComponent<UISprite> ();
		GameObject box = Object.FindObjectOfType<SoundCheckBox> ().gameObject;
		Assert.False (tick.enabled);
		// Each click flips GameSound and the tick sprite together.
		box.SendMessage ("OnClick");
		Assert.True (Game.GameSound);
		Assert.True (tick.enabled);
		box.SendMessage ("OnClick");
		Assert.False (Game.GameSound);
		Assert.False (tick.enabled);
		Menu menu = Find ("menu").GetComponent<Menu> ();
		menu.SetEnableButtons (false);
		// The option panel goes away between 0.1 s and 0.22 s after close, and the menu buttons
		// disabled just before come back on.
		Click ("close");
		Host.Run (0.1f);
		Assert.NotNull (Find ("optionPanel"));
		Host.Run (0.12f);
		Assert.Null (Find ("optionPanel"));
		Assert.All (menu.buttons, b => Assert.True (b.GetComponent<Collider> ().enabled));
		Assert.Empty (errors);
	}

	[Fact]
	public void LinksOpenPageStoreAndAchievements ()
	{
		Load ("menu");
		int opened = 0;
		// Counts how many times the achievement UI event is raised by the achievement button.
		PlatformEvent.Instance.openAchievementUI.AddListener (() => opened++);
		Click ("facebook");
		Host.Run (0.1f);
		Assert.Equal (0, Count ("fb://"));
		Host.Run (0.12f);
		Assert.Equal (1, Count ("OpenURL: fb://page/100000000000001"));
		Host.Run (0.4f);
		Assert.Equal (0, Count ("http://facebook"));
		Host.Run (0.12f);
		Assert.Equal (1, Count ("OpenURL: http://facebook.com/100000000000001"));
		Click ("facebook");
		Host.Run (0.22f);
		Host.SetFocus (false);
		Host.Run (0.6f);
		Assert.Equal (2, Count ("fb://"));
		Assert.Equal (1, Count ("http://facebook"));
		Click ("moreGames");
		Assert.Contains ("OpenURL: https://itunes.apple.com/app/id895185136", Output);
		// The achievement event fires between 0.4 s and 0.52 s after the click.
		Click ("achievement");
		Host.Run (0.4f);
		Assert.Equal (0, opened);
		Host.Run (0.12f);
		Assert.Equal (1, opened);
		Assert.Empty (errors);
	}

	[Fact]
	public void PlatformRelayRaisesEachEvent ()
	{
		// Reflection puts a listener on every public UnityEvent field. Each listener logs the
		// field name, plus the current analytic field values for names starting with analytic.
		PlatformEvent p = PlatformEvent.Instance;
		List<string> log = new List<string> ();
		foreach (var f in typeof(PlatformEvent).GetFields ()) {
			// n is declared inside the loop, so each lambda logs its own field's name.
			string n = f.Name;
			(f.GetValue (p) as UnityEvent)?.AddListener (() => log.Add (n.StartsWith ("analytic") ? n + ":" + p.analyticViewName + p.analyticCataloryName + p.analyticActionName + p.analyticLabelName + p.analyticValue : n));
		}
		p.BuyRemoveAds ();
		p.BuyGem80 ();
		p.BuyGem300 ();
		p.BuyGem600 ();
		p.BuyGem2000 ();
		p.BuyGem5000 ();
		p.ShowRewardVideo ();
		// The expected log shows that analytic fields persist between calls. The view name V from
		// SendView appears in both events, and the three-argument SendEvent keeps value 5 and key
		// and value k and v from the call before.
		p.SendView ("V");
		p.SendEvent ("c", "a", "l", 5, "k", "v");
		p.SendEvent ("C", "A", "L");
		// Of the 23 unlock calls, the expected log holds only five achievement events.
		for (int m = 0; m < 23; m++) {
			p.UnlockAchievement (m);
		}
		p.OpenAchievementUI ();
		Assert.Equal ("buyRemoveAds buyGem80 buyGem300 buyGem600 buyGem2000 buyGem5000 showRewardVideo analyticView:V0 analyticEvent:Vcal5 analyticEvent:VCAL5 "
			+ "achievementUnlockMission5 achievementUnlockMission10 achievementUnlockMission15 achievementUnlockMission20 achievementMissionCompleted openAchievementUI", string.Join (" ", log));
		Assert.Equal ("kv", p.analyticKeyName + p.analyticValName);
	}
}
