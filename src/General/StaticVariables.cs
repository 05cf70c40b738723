/*
 * Game-wide state lives in one instance, created the first time Instance is read. Money, lives,
 * pause and the monster list exist only in memory. Sound, music and passed missions go to
 * PlayerPrefs on every get and set. Gems are read once in the constructor and written back only
 * through SaveGem or GemDecease.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace General
{
	/// <summary>
	/// Game-wide state. Sound, music, passed missions and gems are kept in PlayerPrefs.
	/// </summary>
	public class StaticVariables : Singleton<StaticVariables>
	{
		private const string KEY_SOUND = "KEY_GAME_SOUND";
		private const string KEY_MUSIC = "KEY_GAME_MUSIC";
		private const string KEY_PASSED_MISSION = "KEY_PASSED_MISSION";
		private const string KEY_GEM = "KEY_TOTAL_GEM";

		public bool GamePause;
		public bool GameOver;
		public bool IsBuying;
		public float TimeScale = 1;
		public int TotalMoney;
		public int CountLives;
		public int CurrentMission;
		public int NumberOfMission = 21;
		public int Star;
		public bool WinMission;
		public int TotalGem;
		/// <summary>Live monsters, which placed cannons pick their targets from.</summary>
		public List<GameObject> Monsters = new List<GameObject> ();

		public StaticVariables ()
		{
			TotalGem = PlayerPrefs.GetInt (KEY_GEM, 0);
		}

		public bool GameSound {
			// A key that was never saved reads as 1, so sound is on by default. Music at 711 works
			// the same way.
			get { return PlayerPrefs.GetInt (KEY_SOUND, 1) == 1; }
			set { PlayerPrefs.SetInt (KEY_SOUND, value ? 1 : 0); }
		}

		public bool GameMusic {
			get { return PlayerPrefs.GetInt (KEY_MUSIC, 1) == 1; }
			set { PlayerPrefs.SetInt (KEY_MUSIC, value ? 1 : 0); }
		}

		public int PassedMission {
			get { return PlayerPrefs.GetInt (KEY_PASSED_MISSION, 0); }
			set { PlayerPrefs.SetInt (KEY_PASSED_MISSION, value); }
		}

		public float RatioWidth {
			// A 1024 by 768 screen gives 1.333.
			get { return (float)Screen.width / Screen.height; }
		}

		public void SaveGem ()
		{
			PlayerPrefs.SetInt (KEY_GEM, TotalGem);
		}

		public void GemDecease (int gem)
		{
			// There is no lower bound. Taking 50 from 30 gems stores -20.
			TotalGem -= gem;
			SaveGem ();
		}

		public int GetStarMission (int mission)
		{
			// A mission with no stored stars reads as 1 star.
			return ObscuredPrefs.GetInt ("PREFIX_KEY_STAR" + mission.ToString (), 1);
		}

		public void AddMonster (GameObject monster)
		{
			// Duplicates are skipped, so the single Remove in RemoveMonster is enough to take a
			// monster out.
			if (!Monsters.Contains (monster)) {
				Monsters.Add (monster);
			}
		}

		public void RemoveMonster (GameObject monster)
		{
			Monsters.Remove (monster);
		}
	}
}
