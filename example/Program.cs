// The start: does what the Unity host would do. It registers the scenes and prefabs, attaches
// the platform stand-in, loads the boot object and drives frames, clicks and input, printing what
// it reads back from the game at each step.
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using GalaxyDefenseII;
using General;
using PlatformPackage;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	static StaticVariables Game { get { return StaticVariables.Instance; } }

	static void Print (string step, string values)
	{
		Console.WriteLine ("== " + step + ": scene=" + SceneManager.GetActiveScene ().name + " " + values);
	}

	public static int Main ()
	{
		Scenes.Register ();
		PlatformStandIn.Attach (PlatformEvent.Instance);
		// A saved game from an earlier session: three missions passed, with 3, 2 and 1 stars.
		Game.PassedMission = 3;
		for (int m = 1; m <= 3; m++) {
			ObscuredPrefs.SetInt ("PREFIX_KEY_STAR" + m, 4 - m);
		}

		new GameObject ("boot").AddComponent<LoadExtendFile> ();
		Print ("boot", "");
		Host.Run (1);
		Print ("menu", "doorOpen=" + DoorControl.Instance.isDoneOpen);

		// The menu's Play button is an NGUI button wired to the door in the scene.
		DoorControl.Instance.CloseTheDoor ("mission");
		Host.Run (1.5f);
		foreach (MissonButtonController button in MissionGroupController.Instance.listMission) {
			if (button.missionId <= 5) {
				Print ("map", "mission" + button.missionId + " " + button.missionStatus + " stars=" + button.numberOfStars);
			}
		}
		GameObject arrow = MissionManager.Instance.targetArrow;
		Print ("map", "arrow shown=" + arrow.activeSelf + " at x=" + arrow.transform.position.x);

		GameObject.Find ("mission3").SendMessage ("OnClickButton");
		Print ("click mission 3", "CurrentMission=" + Game.CurrentMission + " arrow shown=" + arrow.activeSelf);
		Host.Run (1.5f);
		Print ("door", "doorOpen=" + DoorControl.Instance.isDoneOpen);

		// The level's wave and money (engine-side level data): one monster of type 1, 200 coins, 20 lives.
		Game.TotalMoney = 200;
		Game.CountLives = 20;
		MonsterController monster = MonsterSpawner.Instance.Spawn (1);
		monster.Init (1);
		Game.AddMonster (monster.gameObject);
		Host.Run (1);
		Print ("monster", "hp=" + monster.GetCurrentHp () + " at " + monster.transform.position);
		Host.Run (2);
		Print ("monster walks", "hp=" + monster.GetCurrentHp () + " at " + monster.transform.position);

		// The shop's cannon button hands out a cannon; the player drags it onto the ground.
		CannonController cannon = CannonSpawner.Instance.Spawn (1, 1);
		Camera camera = Camera.main;
		Vector3 pointer = camera.WorldToScreenPoint (Scenes.CannonSpot - new Vector3 (0, 1.5f, 0));
		Host.SetMouse (pointer + new Vector3 (-200, -100, 0), true);
		Host.Run (0.1f);
		Host.SetMouse (pointer, true);
		Host.Run (0.1f);
		Print ("drag cannon", "at " + cannon.transform.position + " mesh shown=" + (GameObject.Find ("availableMesh") != null) + " money=" + Game.TotalMoney);
		Host.SetMouse (pointer, false);
		Host.Step ();
		Print ("drop cannon", "at " + cannon.transform.position + " money=" + Game.TotalMoney + " placed=" + cannon.enabled);

		int hp = monster.GetCurrentHp ();
		for (int i = 0; i < 60 && monster.gameObject.activeSelf; i++) {
			Host.Run (0.5f);
			if (monster.GetCurrentHp () != hp) {
				hp = monster.GetCurrentHp ();
				Print ("cannon fires", "monster hp=" + hp + " at " + monster.transform.position);
			}
		}
		Print ("monster dies", "alive=" + monster.gameObject.activeSelf + " money=" + Game.TotalMoney + " lives=" + Game.CountLives);

		Game.GamePause = true;
		GamePlay.Instance.pausePanel.SetActive (true);
		Print ("pause", "paused=" + Game.GamePause + " panel=" + GamePlay.Instance.pausePanel.activeSelf);
		GameObject.Find ("resume").SendMessage ("OnClick");
		Host.Step ();
		Print ("resume", "paused=" + Game.GamePause + " panel=" + GamePlay.Instance.pausePanel.activeSelf);
		return 0;
	}
}
