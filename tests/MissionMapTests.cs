using CodeStage.AntiCheat.ObscuredTypes;
using GalaxyDefenseII;
using PlatformPackage;
using UnityEngine;
using Xunit;

public class MissionMapTests : GameTest
{
	/// <summary>
	/// The first segment is found by global name and each later one as a child of the previous
	/// transform. So "mission3/stars/star0" finds mission3, then stars, then star0.
	/// </summary>
	static GameObject Go (string path)
	{
		string[] p = path.Split ('/');
		Transform t = Find (p [0]).transform;
		for (int i = 1; i < p.Length; i++) {
			t = t.Find (p [i]);
		}
		return t.gameObject;
	}

	static bool On (string path)
	{
		return Go (path).activeSelf;
	}

	static T Get<T> (string path) where T : Component
	{
		return Go (path).GetComponent<T> ();
	}

	static void Send (string name, string message)
	{
		Find (name).SendMessage (message);
	}

	/// <summary>
	/// Stars are stored per mission as 4 - m, so mission1 gets 3, mission2 gets 2 and mission3 gets
	/// 1.
	/// </summary>
	static void Map (int passed)
	{
		PlatformStandIn.Attach (PlatformEvent.Instance);
		Game.PassedMission = passed;
		for (int m = 1; m <= 3; m++) {
			ObscuredPrefs.SetInt ("PREFIX_KEY_STAR" + m, 4 - m);
		}
		Load ("mission");
	}

	/// <summary>
	/// Returns true only when the rate popup is absent at 0.9 s and present by 1.1 s, so a popup
	/// shown too early also gives false.
	/// </summary>
	static bool Rate (int mission, bool win, int never)
	{
		Game.CurrentMission = mission;
		Game.WinMission = win;
		PlayerPrefs.SetInt ("KEY_NO_RATE", never);
		Load ("mission");
		Host.Run (0.9f);
		bool early = Find ("ratePopup(Clone)") != null;
		Host.Run (0.2f);
		return !early && Find ("ratePopup(Clone)") != null;
	}

	[Fact]
	public void DoorLoadsTheNamedSceneOnlyOnceClosedAndItsDoorOpens ()
	{
		// After a second for the menu to settle, the scene switches between 0.4 s and 0.6 s after
		// CloseTheDoor. The door reports fully open between 1.0 s and 1.2 s.
		Load ("menu");
		Host.Run (1);
		DoorControl.Instance.CloseTheDoor ("mission");
		Assert.False (DoorControl.Instance.isDoneOpen);
		Host.Run (0.4f);
		Assert.Equal ("menu", Scene);
		Host.Run (0.2f);
		Assert.Equal ("mission", Scene);
		Host.Run (0.4f);
		Assert.False (DoorControl.Instance.isDoneOpen);
		Host.Run (0.2f);
		Assert.True (DoorControl.Instance.isDoneOpen);
		Assert.Empty (errors);
	}

	[Fact]
	public void MapShowsProgressLoadingViewBannerAndMusic ()
	{
		// With three passed missions, mission1 to mission3 are unlocked and mission4 is locked.
		// Mission4 has its unlock sprite hidden, its label at alpha 0.7 and its stars hidden, and
		// mission3's single star shows only star0.
		Map (3);
		var b1 = Get<MissonButtonController> ("mission1");
		var b3 = Get<MissonButtonController> ("mission3");
		var b4 = Get<MissonButtonController> ("mission4");
		Assert.Equal (MissonButtonController.Status.Unlock, b1.missionStatus);
		Assert.Equal (3, b1.numberOfStars);
		Assert.Equal (1, b3.numberOfStars);
		Assert.True (On ("mission3/stars/star0"));
		Assert.False (On ("mission3/stars/star1"));
		Assert.True (Get<UISprite> ("mission3/unlock").enabled);
		Assert.Equal (MissonButtonController.Status.Lock, b4.missionStatus);
		Assert.False (Get<UISprite> ("mission4/unlock").enabled);
		Assert.Equal (0.7f, Get<UILabel> ("mission4/label").color.a);
		Assert.False (On ("mission4/stars"));
		// The target arrow sits on mission3's button.
		GameObject arrow = MissionManager.Instance.targetArrow;
		Assert.True (arrow.activeSelf);
		Assert.Equal (b3.transform.position, arrow.transform.position);
		Assert.NotNull (Find ("loading"));
		Assert.Contains ("[platform] analyticView Mission", Output);
		Assert.Contains ("[platform] showBannerAdsBot", Output);
		var music = Get<AudioSource> ("music");
		// The map music starts between 0.9 s and 1.0 s, and no rate popup appears.
		Host.Run (0.9f);
		Assert.False (music.isPlaying);
		Host.Run (0.1f);
		Assert.True (music.isPlaying);
		Assert.Null (Find ("ratePopup(Clone)"));
		Assert.Empty (errors);
	}

	[Fact]
	public void UnlockAllMapsUnlocksEveryMissionAndTile ()
	{
		// The TestConfig flag unlocks mission21 and tile3 even with no passed missions.
		TestConfig.Instance.UnlockAllMaps = true;
		Map (0);
		Assert.Equal (MissonButtonController.Status.Unlock, Get<MissonButtonController> ("mission21").missionStatus);
		Assert.False (On ("tile3/lock"));
		Assert.Empty (errors);
	}

	[Fact]
	public void RatePopupOnlyAfterAWinFromMissionTwoUnlessNever ()
	{
		// Only mission 2 won with KEY_NO_RATE at 0 shows the popup. Mission 1, a loss, or the
		// never flag set all suppress it.
		Assert.True (Rate (2, true, 0));
		Assert.False (Rate (1, true, 0));
		Assert.False (Rate (2, false, 0));
		Assert.False (Rate (5, true, 1));
		Assert.Empty (errors);
	}

	[Fact]
	public void EscapeClosesTheGemShopFirstThenGoesToMenu ()
	{
		Map (1);
		// The first Escape only closes the gem shop and leaves the map and banner in place. The
		// second Escape goes to menu within 0.6 s and removes the banner.
		Click ("getCoin");
		Host.Run (0.3f);
		Assert.NotNull (Mision.Instance.purchasePanel);
		Host.KeyUp (KeyCode.Escape);
		Host.Step ();
		Assert.Null (Find ("purchase(Clone)"));
		Host.Run (1);
		Assert.Equal ("mission", Scene);
		Assert.DoesNotContain ("destroyBannerAds", Output);
		Host.KeyUp (KeyCode.Escape);
		Host.Run (0.6f);
		Assert.Equal ("menu", Scene);
		Assert.Contains ("[platform] destroyBannerAds", Output);
		Assert.Empty (errors);
	}

	[Fact]
	public void GroupEditorHelpersCollectButtonsAndSetSpritesAndIds ()
	{
		Map (0);
		var group = MissionGroupController.Instance;
		// The list is seeded with one button, so the assert shows that AddMissionChild rebuilds it
		// from all 21 mission children in order.
		group.listMission.Clear ();
		group.listMission.Add (Get<MissonButtonController> ("mission5"));
		Send ("missions", "AddMissionChild");
		Assert.Equal (21, group.listMission.Count);
		Assert.Equal ("mission1", group.listMission [0].name);
		// SetChildSprite names each sprite after its object, and SetChildId restores ids from list
		// position, so index 6 gets 7.
		Send ("missions", "SetChildSprite");
		Assert.Equal ("mission7", Get<UISprite> ("mission7").spriteName);
		group.listMission [6].missionId = 0;
		Send ("missions", "SetChildId");
		Assert.Equal (7, group.listMission [6].missionId);
		Assert.Empty (errors);
	}

	[Fact]
	public void UnlockedMapButtonStartsTheMissionAndANewSaveStartsOnlyMissionOne ()
	{
		// On a new save mission3 is locked. Clicking it keeps the map and leaves CurrentMission at
		// 0, while clicking mission1 starts gamePlay.
		Map (0);
		Host.Run (1);
		Send ("mission3", "OnClickButton");
		Host.Run (0.6f);
		Assert.Equal ("mission", Scene);
		Assert.Equal (0, Game.CurrentMission);
		Send ("mission1", "OnClickButton");
		Host.Run (0.6f);
		Assert.Equal ("gamePlay", Scene);
		Assert.Equal (1, Game.CurrentMission);
		Map (3);
		Host.Run (1);
		// Clicking an unlocked mission plays click1, sets CurrentMission at once and hides the
		// target arrow before the scene changes.
		Send ("mission2", "OnClickButton");
		Assert.True (Get<AudioSource> ("click1").isPlaying);
		Assert.Equal (2, Game.CurrentMission);
		Assert.False (MissionManager.Instance.targetArrow.activeSelf);
		Host.Run (0.6f);
		Assert.Equal ("gamePlay", Scene);
		Assert.Empty (errors);
	}

	[Fact]
	public void TilesShowProgressIgnoreDragAndStartOnlyUpToTheNext ()
	{
		// With one passed mission, tile1 shows the three-star sprite. Tile2 is the next tile, with
		// a close trigger and its lock, star and number hidden, and tile3 stays locked.
		Map (1);
		Assert.Equal ("star3", Get<SpriteRenderer> ("tile1/star").sprite.name);
		Assert.False (On ("tile1/lock"));
		Assert.Contains ("close", Get<Animator> ("tile2").triggers);
		Assert.False (On ("tile2/lock") || On ("tile2/star") || On ("tile2/number"));
		Assert.True (On ("tile3/lock"));
		Assert.False (On ("tile3/number"));
		Host.Run (1);
		// A press and release on locked tile3 starts nothing.
		Send ("tile3", "OnMouseDown");
		Send ("tile3", "OnMouseUp");
		// Pressing tile1 dims it to alpha 0.6. Moving the mouse 50 pixels before release counts as
		// a drag, so CurrentMission stays 0.
		Host.SetMouse (Vector3.zero, true);
		Send ("tile1", "OnMouseDown");
		Assert.Equal (0.6f, Get<SpriteRenderer> ("tile1").material.color.a);
		Host.SetMouse (new Vector3 (50, 0, 0), true);
		Host.Step ();
		Host.SetMouse (Vector3.zero, false);
		Send ("tile1", "OnMouseUp");
		Assert.Equal (0, Game.CurrentMission);
		Assert.True (DoorControl.Instance.isDoneOpen);
		// A plain press and release on tile2 starts mission 2, removes target and loads gamePlay
		// within 0.6 s.
		Send ("tile2", "OnMouseDown");
		Send ("tile2", "OnMouseUp");
		Assert.Equal (2, Game.CurrentMission);
		Assert.Null (Find ("target"));
		Host.Run (0.6f);
		Assert.Equal ("gamePlay", Scene);
		Assert.Empty (errors);
	}

	[Fact]
	public void CameraDragsWithinBoundsAndPrevShiftsTheMap ()
	{
		Map (0);
		Transform cam = Camera.main.transform;
		// The camera starts at its left bound of about 0.04. Dragging 200 pixels left moves it to
		// about 2.707. Dragging 600 pixels right then clamps it back to the bound, with y 0 and z
		// -10 kept although the mouse also moved in y.
		float min = cam.position.x;
		Assert.Equal (0.04f, min, 3);
		Host.SetMouse (new Vector3 (500, 384, 0), true);
		Host.Step ();
		Host.SetMouse (new Vector3 (300, 384, 0), true);
		Host.Step ();
		Assert.Equal (2.707f, cam.position.x, 2);
		Host.SetMouse (new Vector3 (900, 284, 0), true);
		Host.Step ();
		Assert.Equal (new Vector3 (min, 0, -10), cam.position);
		Transform map = Find ("mission").transform;
		// prev shifts the map to x -5 and sets CurrentMission to 1. With the map moved to x -100,
		// it leaves both unchanged.
		Click ("prev");
		Assert.Equal (-5, map.position.x);
		Assert.Equal (1, Game.CurrentMission);
		map.position = new Vector3 (-100, 0, 0);
		Click ("prev");
		Assert.Equal (-100, map.position.x);
		Assert.Equal (1, Game.CurrentMission);
		Assert.Empty (errors);
	}

	[Fact]
	public void ScrollViewClipWidthFollowsTheScreenWithinLimits ()
	{
		// The clip width is the screen width clamped between 576 and 768, with height 768. So 640
		// stays 640, 400 becomes 576 and 1024 becomes 768.
		foreach (var w in new[] { 640, 400, 1024 }) {
			Screen.width = w;
			Load ("mission");
			Assert.Equal (new Vector4 (0, 0, Mathf.Clamp (w, 576, 768), 768), Get<UIPanel> ("scrollView").baseClipRegion);
		}
		Assert.Empty (errors);
	}

	[Fact]
	public void BackRemovesBannerPlaysSoundWhenOnAndGoesToMenu ()
	{
		// The banner is removed on each back click, but the back sound plays only when GameSound
		// is on. The menu loads within 0.6 s.
		Map (0);
		var sound = Get<AudioSource> ("back");
		Game.GameSound = false;
		Click ("back");
		Assert.False (sound.isPlaying);
		Assert.Contains ("[platform] destroyBannerAds", Output);
		Game.GameSound = true;
		Click ("back");
		Assert.True (sound.isPlaying);
		Host.Run (0.6f);
		Assert.Equal ("menu", Scene);
		Assert.Empty (errors);
	}
}
