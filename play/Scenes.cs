// The scenes the scripts open, built from the game's own components with the names and child
// layouts the scripts look up. Art is blank: materials, textures, fonts and sounds are empty
// placeholders; clips have lengths.
using System;
using UnityEngine;

public static class Scenes
{
	public const int IgnoreRaycast = 2;
	public static readonly LayerMask shootable = ~(1 << IgnoreRaycast);

	public static void Register()
	{
		Engine.scenes["Logo"] = Logo;
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["About"] = () => MakeCamera("Main Camera", null, 0, 0, -10, true);
		Engine.scenes["Store"] = Store;
		Engine.scenes["LoadingMain"] = LoadingMain;
		Engine.scenes["Main"] = MainLevel;
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Material Mat(string name) { return new Material { name = name, mainTexture = new Texture2D() }; }
	static AudioClip Sound(string name, float length) { return new AudioClip { name = name, length = length }; }

	static TextMesh Text(string name, Transform parent, float x, float y)
	{
		TextMesh t = Make(name, parent, x, y).AddComponent<TextMesh>();
		t.font = new Font { material = Mat("font") };
		return t;
	}

	static GameObject Button(string name, Transform parent, float x, float y, string label)
	{
		GameObject b = Make(name, parent, x, y);
		b.AddComponent<BoxCollider2D>().size = new Vector2(2.4f, 0.9f);
		Text("Label", b.transform, 0, 0).text = label;
		b.AddComponent<ButtonScript>().text = label;
		return b;
	}

	static Camera MakeCamera(string name, Transform parent, float x, float y, float z, bool main)
	{
		GameObject go = Make(name, parent, x, y, z);
		if (main) go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	static Animation Clips(GameObject go, float length, WrapMode mode, params string[] names)
	{
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string n in names) a.AddClip(n, length, mode);
		return a;
	}

	static void Logo()
	{
		Make("Logo").AddComponent<LogoWait>();
		Make("AppPause").AddComponent<OnAppPause>();
	}

	static void MainMenu()
	{
		MakeCamera("Main Camera", null, 0, 1, -10, true);
		Make("Menu").AddComponent<MainMenuScript>();
		Button("Play", null, 0, 1, "PLAY");
		Button("About", null, 0, 0, "ABOUT");
		Button("Store", null, 0, -1, "STORE");
		GameObject zombie = Make("MenuZombie", null, 3, 0, 0);
		Clips(zombie, 2, WrapMode.Loop, "idle").Play("idle");
		zombie.AddComponent<MainMenuZombieScript>();
	}

	// The weapons stand one above another on the left, x -4, y 3, 1, -1 and -3.
	static void Store()
	{
		MakeCamera("Main Camera", null, 0, 0, -10, true).orthographic = true;
		StoreScrollScript store = Make("Store").AddComponent<StoreScrollScript>();
		store.weapons = new Transform[4];
		string[] names = { "Pistol", "Rifle", "BattleRifle", "Shotgun" };
		for (int w = 0; w < 4; w++) store.weapons[w] = Make(names[w], null, -4, 3 - 2 * w).transform;
		Make("WeaponTop", null, -4, 0).AddComponent<BoxCollider2D>().size = new Vector2(6, 8);
		Text("Title", null, 4, 3);
		Text("Description", null, 4, 1);
		Text("Price", null, 4, -1.5f);
		store.background = Make("Background", null, -4, 0, 1);
		store.locked = Make("Locked", null, 4, -2.5f);
		store.playButton = Button("PLAY", null, 4, -3.5f, "PLAY");
		Make("Menu").AddComponent<MainMenuScript>();
	}

	static void LoadingMain()
	{
		Camera cam = MakeCamera("Main Camera", null, 0, 0, -10, true);
		cam.orthographic = true;
		LoadingScript loading = cam.gameObject.AddComponent<LoadingScript>();
		loading.state = LoadingState.Main;
		loading.fadeOutTexture = new Texture2D();
		Make("Right");
	}

	static void MainLevel()
	{
		// The player stands at the origin looking along +z, the camera 1.7 high.
		GameObject platform = Make("PlayerPlatform");
		PlayerPlatformScript pps = platform.AddComponent<PlayerPlatformScript>();
		pps.forwardPoint = Make("ForwardPoint", platform.transform, 0, 0, 10);
		Camera cam = MakeCamera("Main Camera", platform.transform, 0, 1.7f, 0, true);
		cam.gameObject.AddComponent<AudioListener>();
		cam.gameObject.AddComponent<ScreenshotScript>();
		iPhoneGyroCam gyro = cam.gameObject.AddComponent<iPhoneGyroCam>();
		GameObject aim = Make("AimPoint", null, 0, 1.7f, 120);
		gyro.endPoint = aim.transform;
		gyro.layerMask = shootable;

		// The barriers close a square 9 wide round the target.
		GameObject target = Make("Target");
		float[] barrierX = { 0, 0, 4.5f, -4.5f }, barrierZ = { 4.5f, -4.5f, 0, 0 };
		for (int side = 0; side < 4; side++)
		{
			GameObject barrier = Make("barrier", target.transform, barrierX[side], 1, barrierZ[side]);
			barrier.tag = "barrier";
			barrier.layer = IgnoreRaycast;
			BoxCollider box = barrier.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = side < 2 ? new Vector3(9, 2, 0.5f) : new Vector3(0.5f, 2, 9);
		}

		GameObject gunsObject = Make("Guns", cam.transform, 0.3f, -0.3f, 0.5f);
		zombieguns guns = gunsObject.AddComponent<zombieguns>();
		guns.otherTarget = aim;
		guns.layerMask = shootable;
		guns.explosion = Engine.Prefab(Make("BulletHit"));
		guns.explosion.tag = "explo";
		guns.explosion.layer = IgnoreRaycast;
		guns.explosion.AddComponent<destroyThisTimed>().destroyTime = 1;
		guns.explosion.AddComponent<BoxCollider>().isTrigger = true;
		guns.guns = new[] {
			Gun("Pistol", gunsObject.transform, 7, 0.25f, false, 1.5f, 0),
			Gun("Rifle", gunsObject.transform, 5, 1.2f, false, 2.5f, 1),
			Gun("BattleRifle", gunsObject.transform, 20, 0.1f, true, 2, 2),
			Gun("Shotgun", gunsObject.transform, 8, 0.5f, false, 0.5f, 3) };

		// The on-screen parts stand before the orthographic RadarCamera, far above the ground.
		Transform hud = MakeCamera("RadarCamera", null, 0, 500, 0, false).transform;
		hud.GetComponent<Camera>().orthographic = true;
		Text("Ammo", hud, 7, -4.2f).gameObject.AddComponent<AmmoScript>();
		GameObject stats = Make("Stats", hud, -7, 4.2f);
		stats.AddComponent<HealthScript>();
		stats.AddComponent<ScoreScript>();
		GameObject panel = Make("Panel", stats.transform);
		Text("Health", panel.transform, 0, 0);
		Text("Score", panel.transform, 3, 0);
		Button("Pause", hud, 7.5f, 4.3f, "PAUSE");

		GameObject pauseMenu = Make("PauseMenu", hud, 3000, 0);
		gyro.mainPause = Make("MainPause", pauseMenu.transform);
		Button("Continue", gyro.mainPause.transform, 0, 2, "CONTINUE");
		Button("ChangeWeapons", gyro.mainPause.transform, 0, 0.8f, "CHANGE WEAPONS");
		Button("GM", gyro.mainPause.transform, -4, -2, "GM: OFF");
		Button("Sound", gyro.mainPause.transform, 0, -2, "SOUND");
		Make("Speaker", gyro.mainPause.transform, 1.5f, -2).AddComponent<Renderer>().material = Mat("speaker");
		Button("Score", gyro.mainPause.transform, 4, -2, "SCORES");
		Text("BestScore", pauseMenu.transform, 0, -3.5f).gameObject.AddComponent<BestScoreScript>();
		gyro.messagePause = Make("MessagePause", pauseMenu.transform);
		Text("MessageBlock", gyro.messagePause.transform, 0, 1.5f);
		Button("Yes", gyro.messagePause.transform, -2, -1, "YES");
		Button("No", gyro.messagePause.transform, 2, -1, "NO");
		gyro.messagePause.SetActive(false);

		RadarScript radar = Make("Middle", hud, -7, -3).AddComponent<RadarScript>();
		radar.radarIcon = Engine.Prefab(Make("RadarIcon"));
		radar.radarIcon.AddComponent<Renderer>().material = radar.radarNormal = Mat("radarNormal");
		radar.radarAttack = Mat("radarAttack");

		Make("Arrow", Make("CenterPoint").transform, 0, 0, 2).AddComponent<TargetAngle>();
		LoadingScript fader = Make("Fader").AddComponent<LoadingScript>();
		fader.state = LoadingState.Exit;
		fader.fadeOutTexture = new Texture2D();
		Make("Director").AddComponent<DirectorScript>().radar = radar;

		// Ahead of the player: the first zombie straight ahead, two to the sides, a runner behind.
		Zombie(0, 20, false).isFirstZombie = true;
		Zombie(-8, 30, false);
		Zombie(8, 35, false);
		Zombie(0, 45, true);
		SimpleZombie(-3, 12);
	}

	static GameObject Gun(string name, Transform parent, int clipSize, float fireRate, bool automatic, float reloadRate, int display)
	{
		GameObject gun = Make(name, parent);
		GameObject model = Make(name + "Model", gun.transform);
		model.AddComponent<AudioSource>().clip = Sound("shellDrop", 0.3f);
		Clips(model, 0.2f, WrapMode.Default, "Fire");
		Clips(model, 1, WrapMode.Default, "Reload");
		Clips(model, 0.5f, WrapMode.Default, "TakeOut", "PutAway");
		ZombieGunInterface z = gun.AddComponent<ZombieGunInterface>();
		z.go = model;
		z.clipSize = clipSize;
		z.gunFireRate = fireRate;
		z.gunAutomatic = automatic;
		z.gunReloadRate = reloadRate;
		z.gunAmmoDisplay = display;
		z.gunFireSound = Sound(name + "Shot", 0.4f);
		gun.SetActive(false);
		return gun;
	}

	static GameObject Effect(string name, float lasts)
	{
		GameObject go = Engine.Prefab(Make(name));
		go.AddComponent<destroyThisTimed>().destroyTime = lasts;
		return go;
	}

	// A body prefab: the named mesh, the clips the zombie plays, and its sounds on clip events.
	static GameObject Body(string mesh, bool sounds)
	{
		GameObject body = Engine.Prefab(Make(mesh + "Body"));
		Make(mesh, body.transform).AddComponent<Renderer>();
		Animation a = Clips(body, 1, WrapMode.Loop, "idle", "shamble", "walk", "zombieRun", "run", "crawl");
		Clips(body, 1, WrapMode.Default, "fallBack", "hit1", "hit2", "attack1", "attack2", "fallToFace", "beginToCrawl", "standUp");
		if (!sounds) return body;
		a["walk"].AddEvent(0.5f, "Walk").AddEvent(1, "Walk");
		a["shamble"].AddEvent(0.5f, "Walk").AddEvent(1, "Walk");
		a["zombieRun"].AddEvent(0.5f, "Run").AddEvent(1, "Run");
		a["attack1"].AddEvent(0.3f, "Attack");
		a["attack2"].AddEvent(0.3f, "Attack");
		a["hit1"].AddEvent(0.1f, "Hurt");
		a["hit2"].AddEvent(0.1f, "Hurt");
		a["fallBack"].AddEvent(0.1f, "Death");
		ZombieSounds s = body.AddComponent<ZombieSounds>();
		s.attack = Sound("zombieAttack", 0.8f);
		s.hurt = Sound("zombieHurt", 0.6f);
		s.walk = Sound("zombieGrowl", 1.2f);
		s.ona = Engine.Prefab(Make("ona"));
		s.ona.AddComponent<AudioSource>();
		s.ona.AddComponent<OneShotAudio>();
		return body;
	}

	static ZombieCustomBehavior Zombie(float x, float z, bool runner)
	{
		GameObject go = Make(runner ? "RunningZombie" : "Zombie", null, x, 0, z);
		go.tag = "zombie";
		go.transform.LookAt(Vector3.zero);
		go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		go.AddComponent<Rigidbody>();
		ZombieCustomBehavior zombie = go.AddComponent<ZombieCustomBehavior>();
		zombie.isRunningZombie = runner;
		zombie.blood = Effect("Blood", 1);
		zombie.number = Engine.Prefab(Make("Points"));
		zombie.number.AddComponent<RaiseScript>();
		Text("Text", zombie.number.transform, 0, 0);
		zombie.fatZombie = Body("FatZombie", true);
		zombie.maleZombie = Body("zombie", true);
		zombie.femaleZombie = Body("objFemaleBaseMesh", true);
		zombie.fatMaterials = new[] { Mat("fat1"), Mat("fat2") };
		zombie.maleMaterials = new[] { Mat("male1"), Mat("male2") };
		zombie.femaleMaterials = new[] { Mat("female1") };
		return zombie;
	}

	static void SimpleZombie(float x, float z)
	{
		GameObject go = Make("SimpleZombie", null, x, 0, z);
		go.transform.LookAt(Vector3.zero);
		ZombieBasicBehavior zombie = go.AddComponent<ZombieBasicBehavior>();
		zombie.myBoxCollider = go.AddComponent<BoxCollider>();
		zombie.myBoxCollider.center = new Vector3(0, 1, 0);
		zombie.myBoxCollider.size = new Vector3(1, 2, 1);
		zombie.blood = Effect("Blood", 1);
		zombie.createThis = new[] { Body("zombie", false), Body("FatZombie", false) };
	}
}
