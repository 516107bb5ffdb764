// The game's scenes by build index and its Resources, as the Unity editor would hold them: every
// object and field that the scripts read. Art is a blank placeholder: sprites, clips and meshes
// are empty named objects.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Its builders run inside SceneManager.Load at the end of a frame, once the old scene's unkept
/// objects are gone, so each one only creates objects and sets fields; Start follows on the next
/// frame.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// This is the unscaled length of a step; Engine.Step multiplies it by Time.timeScale.
	/// </summary>
	public const float Frame = 1 / 60f;

	static readonly string[] JoinTexts =
	{
		"Press Start\nor [ENTER] to join\nHold B to Quit",
		"Press Start\nor [Q] to join\nHold B to Quit",
		"Press Start\nor [U] to join\nHold B to Quit",
		"Press Start\nor [NUM 7] to join\nHold B to Quit",
	};

	/// <summary>Launches the game afresh: registers the scenes and Resources and loads the title.</summary>
	public static void Launch(int seed)
	{
		// This must come first, since every new GameObject adds itself to Engine.objects and Reset
		// also drops sceneLoaded handlers from an earlier launch.
		Engine.Reset();
		GM_GameManager.instance = null;
		Random.InitState(seed);
		// The array order is the build index: LoadScene(1) builds CharacterSelect and LoadScene(2)
		// builds Match.
		SceneManager.builders = new System.Action[] { Title, CharacterSelect, Match };
		// For ("Elch", "Raindeer/RaindeerExplosion"), the burst object is named RaindeerExplosion
		// and registered as "Particles/Raindeer/RaindeerExplosion".
		foreach (var (costume, explosion) in new[] { ("Unicorn", "Unicorn/Unicorn_Explosion"), ("Elch", "Raindeer/RaindeerExplosion"), ("Drache", "Fire/FireExplosion"), ("Elefant", "Elephant/ElephantExplosion") })
		{
			var duese = new GameObject("Duese_" + costume);
			var jet = Make<JetParticles>("Jet", duese.transform);
			Emitter("Flame", jet.transform, 100);
			Emitter("Smoke", jet.transform, 30);
			// These roots are not kept, so the first scene load takes them out of Engine.objects,
			// but Resources still holds them for Instantiate to clone.
			Resources.Register("Duesen/Duese_" + costume, duese);
			var burst = new GameObject(explosion.Split('/')[1]);
			Emitter("Burst", burst.transform, 200);
			Resources.Register("Particles/" + explosion, burst);
		}
		// LoadScene only records the index; the single frame below builds the title at its end.
		SceneManager.LoadScene(0);
		Wait(Frame);
	}

	/// <summary>Runs frames at 60 a second of game time, until the game quits.</summary>
	public static void Wait(float seconds)
	{
		// The frame count is seconds / Frame, rounded: 0.5 s gives 30 frames, 0.01 s gives 1 and
		// 0.005 s gives none; the loop stops early once the game quits.
		for (int i = 0; i < System.Math.Round(seconds / Frame) && !Application.quitting; i++) Engine.Step(Frame);
	}

	static void Title()
	{
		var manager = Make<GM_GameManager>("GameManager").gameObject;
		var audio = manager.AddComponent<GM_AudioManager>();
		audio.wind = Asset<AudioClip>("wind");
		audio.soundtrack = Asset<AudioClip>("soundtrack");
		audio.easterEgg = Asset<AudioClip>("easterEgg");
		manager.AddComponent<AudioSource>();
		MainCamera();
		var start = Make<StartScreen>("StartScreen");
		// It is parented under StartScreen and left inactive, so Live() and Show leave it out
		// until something calls SetActive(true).
		start.pressStart = Make<Text>("PressStart", start.transform, 0, -300);
		start.pressStart.text = "PRESS START";
		start.pressStart.gameObject.SetActive(false);
		var title = Make<Text>("Title", null, 0, 200);
		title.text = "TITLE";
		title.gameObject.AddComponent<TextWiggle>();
	}

	static void CharacterSelect()
	{
		var menu = Make<GM_MenuManager>("MenuManager");
		menu.sounds = MainCamera().GetComponent<MenuSounds>();
		menu.root = Make<RectTransform>("Root").gameObject.AddComponent<GUI_Shake>();
		menu.root.shakeAmount = 20;
		menu.quitScreen = Make<Image>("QuitScreen");
		menu.quitScreen.color = new Color(0, 0, 0, 0);
		menu.credits = Make<Credits>("Credits");
		Make<Text>("CreditsText", menu.credits.transform).color = new Color(1, 1, 1, 0);
		menu.unicorn = Asset<Sprite>("unicorn");
		menu.reindeer = Asset<Sprite>("reindeer");
		menu.dragon = Asset<Sprite>("dragon");
		menu.elephant = Asset<Sprite>("elephant");
		menu.unicornBG = Asset<Sprite>("unicornBG");
		menu.reindeerBG = Asset<Sprite>("reindeerBG");
		menu.dragonBG = Asset<Sprite>("dragonBG");
		menu.elephantBG = Asset<Sprite>("elephantBG");
		menu.greyBG = Asset<Sprite>("greyBG");
		menu._playerSlots = new PlayerSlot[4];
		for (int i = 0; i < 4; i++)
		{
			// The slots sit at local x -600, -200, 200 and 600 under Root, all at y 1100.
			var slot = Make<Image>("Slot" + (i + 1), menu.root.transform, 400 * i - 600, 1100).gameObject.AddComponent<PlayerSlot>();
			slot.speed = 0.5f;
			slot.background = Make<Image>("Background", slot.transform);
			slot.background.sprite = menu.greyBG;
			slot.backgroundText = Make<Text>("BackgroundText", slot.transform);
			slot.backgroundText.text = JoinTexts[i];
			slot.leftArrow = Make<Image>("LeftArrow", slot.transform, -150);
			slot.rightArrow = Make<Image>("RightArrow", slot.transform, 150);
			slot.button = Make<Image>("Button", slot.transform, 0, -200);
			slot.buttonText = Make<Text>("ButtonText", slot.button.transform);
			slot.buttonText.text = "A: READY";
			menu._playerSlots[i] = slot;
		}
		Make<UpDownMovement>("Cloud", null, 0, 300);
		Make<Rotator>("Windmill", null, 500, 300);
	}

	static void Match()
	{
		// The old camera goes with the old scene, so each builder makes a new one; only this scene
		// adds a shake effect.
		MainCamera().AddComponent<CameraShakeEffect>();
		Make<GM_GameplayManager>("GameplayManager");
		var ui = Make<GM_UIManager>("UIManager");
		ui.panel = Make<RectTransform>("Panel");
		ui.text = Make<Text>("Text", ui.panel);
		ui.endText = Make<Text>("EndText", ui.panel, 0, -300);
		ui.endText.text = "PRESS START";
		ui.distance = Make<Text>("Distance", null, 0, 400);
		var holder = Make<Rigidbody>("PlayerHolder").gameObject;
		holder.tag = "PlayerHolder";
		var player = Make<Player>("Player");
		player.gameObject.AddComponent<Collider>();
		// As a prefab root, Player and its Body get no messages and no Touch checks; Clone does
		// not copy the flag, so clones made by Instantiate are live.
		player.gameObject.prefab = true;
		Make<Renderer>("Body", player.transform);
		holder.AddComponent<PlayerHolder>().Player = player;
		Make<ObstacleEmitter>("ObstacleEmitter").Obstacle = new[] { MakeObstacle("Rock", false, false), MakeObstacle("Pillar", true, false), MakeObstacle("Sheep", true, true) };
		Make<ParticleSystem>("WindStreaks", null, 0, 0, -20).gameObject.AddComponent<WindStreaks>().timeToMax = 10;
	}

	/// <summary>
	/// With radius 2, Touch reports two obstacle clones whose centres are under 4 apart, or an
	/// obstacle clone and a default 0.5 collider under 2.5 apart.
	/// </summary>
	static Obstacle MakeObstacle(string name, bool stayUpright, bool isSheep)
	{
		var obstacle = Make<Obstacle>(name);
		obstacle.StayUpright = stayUpright;
		obstacle.isSheep = isSheep;
		obstacle.gameObject.AddComponent<Collider>().radius = 2;
		obstacle.gameObject.prefab = true;
		return obstacle;
	}

	/// <summary>The camera of every scene: fade, sound and the menu sounds.</summary>
	static GameObject MainCamera()
	{
		var camera = Make<Camera>("Main Camera", null, 0, 20, -10).gameObject;
		camera.tag = "MainCamera";
		camera.AddComponent<CameraFade>().texture = Make<Image>("Fade");
		camera.AddComponent<AudioSource>();
		var sounds = camera.AddComponent<MenuSounds>();
		sounds.enter = Asset<AudioClip>("enter");
		sounds.switchCharacter = Asset<AudioClip>("switchCharacter");
		sounds.submit = Asset<AudioClip>("submit");
		sounds.hit = Asset<AudioClip>("hit");
		sounds.sheep = Asset<AudioClip>("sheep");
		sounds.headchop = Asset<AudioClip>("headchop");
		return camera;
	}

	static T Make<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		// The component is added before the parent is set, as AddComponent asks: a Graphic swaps
		// in a RectTransform, and parenting first would leave the dropped Transform in the
		// parent's children.
		var component = new GameObject(name).AddComponent<T>();
		component.transform.parent = parent;
		// This is set after parenting, so x, y and z are relative to the parent and replace the
		// pose that the parent setter kept.
		component.transform.localPosition = new Vector3(x, y, z);
		return component;
	}

	static void Emitter(string name, Transform parent, float rate)
	{
		var emission = Make<ParticleSystem>(name, parent).emission;
		emission.rate = new ParticleSystem.MinMaxCurve { constantMax = rate };
	}

	/// <summary>
	/// Each call makes a new, unregistered object, so two calls with the same name give two
	/// distinct assets.
	/// </summary>
	static T Asset<T>(string name) where T : Object, new() => new T { name = name };
}
