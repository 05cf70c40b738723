// The host's part: lays out the objects that the game's scenes and prefabs (Unity assets, not
// written here) would hold, with blank placeholder art, and registers them with the stand-in host.
using System.Collections.Generic;
using DG.Tweening;
using GalaxyDefenseII;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Each builder creates its scene's objects directly at the scene root. The ones that need a
/// particular order are marked below.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The ground collider in gamePlay is centred on this point. Program aims its cannon drag 1.5
	/// units below it.
	/// </summary>
	public static readonly Vector3 CannonSpot = new Vector3 (-2, 0, 0);

	public static void Register ()
	{
		// A scene's name is the string that DoorControl.CloseTheDoor and SceneManager.LoadScene
		// are given, such as "mission".
		Host.RegisterScene ("menu", Menu);
		Host.RegisterScene ("mission", Mission);
		Host.RegisterScene ("gamePlay", GamePlay);
		for (int n = 1; n <= 25; n++) {
			// A C# for loop shares one variable across all its iterations, so without this copy
			// every monster factory would capture the final value, 26.
			int type = n;
			Host.RegisterPrefab ("monsters/monster" + n, () => MonsterPrefab (type));
		}
		// Six types by five levels give 30 cannon prefabs and 30 bullet prefabs, the same grid as
		// the Cannon tables. The type digit comes before the level digit, so type 3 at level 2 is
		// "cannons/cannon32".
		for (int t = 1; t <= 6; t++) {
			for (int l = 1; l <= 5; l++) {
				int type = t, level = l;
				Host.RegisterPrefab ("cannons/cannon" + t + l, () => CannonPrefab (type, level));
				Host.RegisterPrefab ("bullets/bullet" + t + l, () => BulletPrefab (type, level));
			}
		}
		// One effect prefab is registered per EffectKey, under the enum name, for example
		// "effects/TiresMark".
		foreach (EffectKey key in System.Enum.GetValues (typeof(EffectKey))) {
			EffectKey k = key;
			Host.RegisterPrefab ("effects/" + key, () => EffectPrefab (k));
		}
		Host.RegisterPrefab ("cannons/pother", () => Make ("pother").AddComponent<AnimationPother> ().gameObject);
		Host.RegisterPrefab ("sounds/buildCannon", () => Make ("buildCannon").AddComponent<AudioSource> ().gameObject);
		Host.RegisterPrefab ("rocket/rocket", () => Make ("rocket").AddComponent<AudioSource> ().gameObject.AddComponent<AircraftRocket> ().gameObject);
		Host.RegisterPrefab ("ratePopup", () => Make ("ratePopup").AddComponent<RatePopupController> ().gameObject);
		Host.RegisterPrefab ("purchase", PurchasePrefab);
	}

	/// <summary>
	/// A null parent leaves the object at the root. x and y become its local position, and z is
	/// always 0.
	/// </summary>
	public static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.transform.SetParent (parent, false);
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	/// <summary>
	/// The SpriteRenderer is added before T. Shop, Cycle, CycleBom and ControlPanel all find their
	/// Renderer through GetComponent. Make has already placed the object, so Shop.Awake records the
	/// given position as its rest position.
	/// </summary>
	static T Sprite<T> (string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") where T : MonoBehaviour
	{
		GameObject go = Make (name, parent, x, y, tag);
		go.AddComponent<SpriteRenderer> ();
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// Every scene builder calls this first. Later steps look up "door" and "Main Camera" by name,
	/// and those lookups only succeed once it has run.
	/// </summary>
	static void Common ()
	{
		// The "MainCamera" tag is what lets Camera.main, which Program uses, return this camera.
		GameObject camera = Make ("Main Camera", null, 0, 0, "MainCamera");
		camera.transform.position = new Vector3 (0, 0, -10);
		// An orthographic size of 5.12 shows 10.24 world units from the bottom of the screen to
		// the top.
		camera.AddComponent<Camera> ().orthographicSize = 5.12f;
		camera.AddComponent<CameraController> ();
		// DoorControl.Start sets isDoneOpen after 0.5 s. Program's one-second Run therefore sees
		// the door open.
		Make ("door").AddComponent<DoorControl> ();
		SoundManager sound = Make ("sound").AddComponent<SoundManager> ();
		sound.click1 = Make ("click1", sound.transform).AddComponent<AudioSource> ();
		sound.rocketExplosion = Make ("rocketExplosion", sound.transform).AddComponent<AudioSource> ();
		GameObject music = Make ("music");
		// The music AudioSource sits on the same object as BackgroundMusic.
		music.AddComponent<BackgroundMusic> ().music = music.AddComponent<AudioSource> ();
	}

	static void Menu ()
	{
		Common ();
		GameObject menu = Make ("menu");
		List<GameObject> buttons = new List<GameObject> ();
		foreach (string name in new[] { "play", "option", "getCoin" }) {
			GameObject button = Make (name, menu.transform);
			// Each button gets a Collider so that Menu.SetEnableButtons can switch it on and off.
			// The buttons keep the order play, option, getCoin.
			button.AddComponent<Collider> ();
			buttons.Add (button);
		}
		menu.AddComponent<Menu> ().buttons = buttons.ToArray ();
		GameObject option = Make ("optionPanel");
		Make ("sound", option.transform).AddComponent<SoundCheckBox> ().select = Make ("tick", option.transform).AddComponent<UISprite> ().transform;
		Make ("close", option.transform).AddComponent<ButtonCloseOption> ();
		Make ("achievement").AddComponent<ButtonAchievement> ();
		Make ("facebook").AddComponent<ButtonFB> ();
		Make ("moreGames").AddComponent<IconGame1> ();
	}

	static void Mission ()
	{
		Common ();
		GameObject map = Make ("mission");
		GameObject loading = Make ("loading");
		// The loading object starts hidden.
		loading.SetActive (false);
		Make ("Mision").AddComponent<Mision> ();
		// At local x = 2 the arrow starts over mission1, because the mission buttons sit at x = i
		// * 2.
		GameObject arrow = Make ("target", map.transform, 2, 0);
		arrow.AddComponent<Target> ();
		MissionManager manager = Make ("missionManager").AddComponent<MissionManager> ();
		manager.targetArrow = arrow;
		// This Find relies on Common having created "door" earlier in this method.
		manager.door = GameObject.Find ("door").GetComponent<DoorControl> ();
		manager.loading = loading;
		// Resources.Load finds "ratePopup" only because Register has already run. Program calls
		// Register before it loads any scene.
		manager.ratePopup = (GameObject)Resources.Load ("ratePopup");
		GameObject.Find ("Main Camera").AddComponent<CameraMission> ();
		GameObject scroll = Make ("scrollView");
		scroll.AddComponent<UIPanel> ().height = 768;
		scroll.AddComponent<MapsScrollViewController> ();
		MissionGroupController group = Make ("missions", map.transform).AddComponent<MissionGroupController> ();
		// There are 21 buttons, matching StaticVariables.NumberOfMission. They are named
		// "mission1" to "mission21", which is the name Program uses in
		// GameObject.Find("mission3"). Their positions run from x = 2 to x = 42.
		for (int i = 1; i <= 21; i++) {
			GameObject button = Make ("mission" + i, group.transform, i * 2, 0);
			button.AddComponent<UISprite> ();
			MissonButtonController controller = button.AddComponent<MissonButtonController> ();
			GameObject stars = Make ("stars", button.transform);
			List<UISprite> starSprites = new List<UISprite> ();
			for (int s = 0; s < 3; s++) {
				starSprites.Add (Make ("star" + s, stars.transform).AddComponent<UISprite> ());
			}
			controller.missionId = i;
			group.listMission.Add (controller);
			// Each Set names a field of the controller and returns something that accepts the next
			// Set, so the calls chain.
			controller.Set ("unlockSprite", Make ("unlock", button.transform).AddComponent<UISprite> ())
				.Set ("starGroup", stars).Set ("stars", starSprites)
				.Set ("bgIndex", Make ("bg", button.transform).AddComponent<UISprite> ())
				.Set ("lbIndex", Make ("label", button.transform).AddComponent<UILabel> ());
		}
		// Three tiles sit in a row at y = -3, with x = 2, 4 and 6.
		for (int i = 1; i <= 3; i++) {
			ButtonChooseMission tile = Sprite<ButtonChooseMission> ("tile" + i, map.transform, i * 2, -3);
			tile.gameObject.AddComponent<Animator> ();
			tile.mission = i;
			tile.starSprite = new[] { new Sprite ("star1"), new Sprite ("star2"), new Sprite ("star3") };
			Make ("star", tile.transform).AddComponent<SpriteRenderer> ();
			Make ("lock", tile.transform);
			Make ("number", tile.transform);
		}
		Make ("prev").AddComponent<ButtonPrevMission> ();
		Make ("back").AddComponent<AudioSource> ().gameObject.AddComponent<ButtonBackMission> ();
		Make ("getCoin").AddComponent<ButtonGetCoinMission> ().Set ("labGem", Make ("gems").AddComponent<UILabel> ());
	}

	static void GamePlay ()
	{
		Common ();
		// All four spawners share one object.
		GameObject spawners = Make ("spawners");
		spawners.AddComponent<MonsterSpawner> ();
		spawners.AddComponent<CannonSpawner> ();
		spawners.AddComponent<BulletSpawner> ();
		spawners.AddComponent<EffectSpawner> ();
		GameObject line = Make ("line1", null, -6, 2);
		// Taken from the line's own position, the waypoints run (-6,2), (0,2), (0,-2), (6,-2), a
		// total of 6 + 4 + 6 = 16 units. CannonSpot (-2,0) is 2 units from the x = 0 leg. That is
		// inside type 1's range of 2.2, so with d² = 4 + y² ≤ 4.84 a type 1 cannon there reaches
		// the monster while |y| ≤ 0.92.
		line.AddComponent<DOTweenPath> ().wps = new List<Vector3> { new Vector3 (0, 2, 0), new Vector3 (0, -2, 0), new Vector3 (6, -2, 0) };
		Make ("lines").AddComponent<LineManager> ().lines = new List<GameObject> { line };
		GameObject mesh = Make ("availableMesh");
		// GameObject.Find only returns active objects. Program's "mesh shown" check is therefore
		// true only while something has activated this mesh.
		mesh.SetActive (false);
		Make ("map").AddComponent<MapController> ().Set ("mesh", mesh);
		// The 2 by 2 box on the "Available" layer covers x from -3 to -1 and y from -1 to 1.
		GameObject ground = Make ("ground", null, CannonSpot.x, CannonSpot.y);
		ground.layer = LayerMask.NameToLayer ("Available");
		ground.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 2);
		GameObject ui = Make ("uiroot");
		// Shop is found by its "shop" tag.
		Shop shop = Sprite<Shop> ("shop", ui.transform, 0, -4.5f, "shop");
		// The range circle stays hidden until a drag shows it.
		Sprite<Cycle> ("cycle", null, 0, 0, "cycle").GetComponent<Renderer> ().enabled = false;
		CycleBom bomb = Sprite<CycleBom> ("cycleBom", null, 0, 0, "cyclebom");
		// The collider has to exist before HideCycle runs, because HideCycle disables both the
		// renderer and the Collider2D.
		bomb.gameObject.AddComponent<CircleCollider2D> ().isTrigger = true;
		bomb.HideCycle ();
		Sprite<ControlPanel> ("control", ui.transform, 5, -4.5f, "control");
		GameObject pause = Make ("pausePanel", ui.transform);
		Make ("resume", pause.transform).AddComponent<ButtonResume> ();
		Make ("replay", pause.transform).AddComponent<ButtonReplay> ();
		Make ("menuButton", pause.transform).AddComponent<ButtonMenu> ();
		// The buttons are created while the panel is still active, and then the whole panel is
		// hidden. Program activates the panel again before it calls GameObject.Find("resume").
		pause.SetActive (false);
		GamePlay gamePlay = Make ("gamePlay").AddComponent<GamePlay> ();
		gamePlay.pausePanel = pause;
		// This Find also depends on Common having run first.
		gamePlay.loading = GameObject.Find ("door");
		gamePlay.Uiroot1 = ui;
		gamePlay.shopPopup = shop;
		Make ("aircraft").AddComponent<AirCraftController> ();
		GameObject reporter = Make ("reporter");
		reporter.AddComponent<Reporter> ();
		reporter.AddComponent<ReporterGUI> ();
	}

	/// <summary>Monsters whose type ends in 2 are cars and leave tire marks.</summary>
	static GameObject MonsterPrefab (int type)
	{
		GameObject root = Make ("monster" + type, null, 0, 0, "monster");
		root.AddComponent<CircleCollider2D> ().radius = 0.3f;
		GameObject body = Make ("body", root.transform);
		SkeletonAnimation skeleton = body.AddComponent<SkeletonAnimation> ();
		skeleton.skeletonDataAsset = new SkeletonDataAsset ();
		skeleton.skeletonDataAsset.skeletonData.animations.Add (new Spine.Animation ("walk"));
		GameObject health = Make ("health", root.transform);
		MonsterController monster = root.AddComponent<MonsterController> ();
		monster.typeOfMonster = type;
		monster.monster = body;
		// Only types 2, 12 and 22 get a tire-mark type of 1; every other type gets 0.
		return monster.Set ("m_Health", health.transform).Set ("m_HealthRed", Make ("red", health.transform).transform)
			.Set ("typeOfTiresMark", type % 10 == 2 ? 1 : 0).gameObject;
	}

	static GameObject CannonPrefab (int type, int level)
	{
		GameObject root = Make ("cannon" + type + level);
		root.layer = LayerMask.NameToLayer ("Cannon");
		root.AddComponent<BoxCollider2D> ().size = new Vector2 (0.74f, 0.74f);
		CannonControllerExtent controller = root.AddComponent<CannonControllerExtent> ();
		controller.image = Make ("image", root.transform);
		controller.image.AddComponent<SpriteRenderer> ();
		controller.level = level;
		// Update stays off until the cannon is placed. Before OnBuyComplete runs, the type is 0,
		// and GetRange(type - 1) would be asked for index -1. Program reports this flag as
		// "placed".
		controller.enabled = false;
		BuyCannon buy = root.AddComponent<BuyCannon> ();
		buy.typeOfCannon = type;
		return buy.Set ("acceptImage", Make ("accept", root.transform).AddComponent<SpriteRenderer> ())
			.Set ("acceptSprite", new Sprite ("accept")).Set ("rejectSprite", new Sprite ("reject"))
			.Set ("cannonControllerExtent", controller).gameObject;
	}

	static GameObject BulletPrefab (int type, int level)
	{
		// The tag equals the name, for example "bullet11".
		GameObject root = Make ("bullet" + type + level, null, 0, 0, "bullet" + type + level);
		root.AddComponent<AudioSource> ();
		root.AddComponent<CircleCollider2D> ().isTrigger = true;
		root.GetComponent<CircleCollider2D> ().radius = 0.1f;
		root.AddComponent<BulletControl> ().m_Type = type;
		return root;
	}

	static GameObject EffectPrefab (EffectKey key)
	{
		GameObject root = Make (key.ToString ());
		EffectController effect;
		if (key == EffectKey.TiresMark) {
			// The ParticleSystem and the EffectController sit beside TiresMarkController because
			// its SetSpeed and Stop both fetch them through GetComponent.
			root.AddComponent<ParticleSystem> ();
			root.AddComponent<TiresMarkController> ();
			effect = root.AddComponent<EffectController> ();
		} else if (key == EffectKey.Smudge1) {
			effect = root.AddComponent<AnimationUpgrade> ();
		} else {
			effect = root.AddComponent<ControlBang> ();
		}
		// Every branch sets the key, which is what EffectSpawner uses to hold one template per
		// key.
		effect.effectKey = key;
		return root;
	}

	static GameObject PurchasePrefab ()
	{
		GameObject root = Make ("purchase");
		root.AddComponent<Purchase> ();
		// The close button and the OK button both point their popup field at the root.
		Make ("close", root.transform).AddComponent<ButtonClosePurchase> ().popup = root;
		PurchaseOK ok = Make ("ok", root.transform).AddComponent<PurchaseOK> ();
		ok.popup = root;
		ok.labGem = Make ("gem", root.transform).AddComponent<UILabel> ();
		ok.labCoin = Make ("coin", root.transform).AddComponent<UILabel> ();
		ok.slider = Make ("slider", root.transform).AddComponent<UISlider> ();
		Make ("add", root.transform).AddComponent<ButtonAdd> ();
		Make ("sub", root.transform).AddComponent<ButtonSub> ();
		return root;
	}
}
