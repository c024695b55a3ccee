// The two games' scenes, built in code as their scenes would hold them, with blank placeholder art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Rocks and spikes sit on this layer, and RpMovePlayer.layer masks it as 1 &lt;&lt; 8 = 256.
	/// </summary>
	const int RockLayer = 8;

	public static void Shooter() {
		Common();
		GameObject gm = GameManager(typeof(BfGameManager), typeof(BfLevelManager), typeof(BfLevelButton), typeof(EnemyGenerator));
		BfGameManager manager = gm.GetComponent<BfGameManager>();
		manager.targetText = Label("targetText", manager.inGamePanel);
		manager.amoText = Label("amoText", manager.inGamePanel);

		GameObject girl = new GameObject("TheGirl", typeof(AudioSource), typeof(BoxCollider2D));
		// A 1x2 trigger box. The stick's body lets the pair be tested, and the trigger makes the
		// contact an OnTriggerEnter2D.
		girl.GetComponent<BoxCollider2D>().isTrigger = true;
		girl.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		GirlBehavior gb = girl.AddComponent<GirlBehavior>();
		gb.manager = manager;
		gb.armC = Drawn("armC", girl.transform, true, "arm").transform;
		gb.armC.localPosition = new Vector3(0, 0.3f, 0);
		gb.armH = Drawn("armH", gb.armC, true, "hand").transform;
		gb.gunPos = Make("gunPos", gb.armC, true).transform;
		gb.gunPos.localPosition = new Vector3(0.8f, 0, 0);
		gb.backHead = Drawn("backHead", girl.transform, false, "backHead");
		gb.gunShot = Clip("gunShot");
		gb.emptyGun = Clip("emptyGun");
		gb.bullet = Block("bullet", 0.3f, 0.3f, "bullet");
		// The body moves the bullet by its velocity.
		gb.bullet.AddComponent<Rigidbody2D>();
		gb.bullet.GetComponent<BoxCollider2D>().isTrigger = true;
		gb.bullet.AddComponent<DestroyWhen>().life = 2;

		StickBehavior stick = Block("stick", 1.2f, 2, "stick").AddComponent<StickBehavior>();
		stick.gameObject.AddComponent<Rigidbody2D>();
		stick.gameObject.AddComponent<AudioSource>();
		stick.speed = 1;
		stick.isAlive = true;
		// The position is copied once, as built.
		stick.target = girl.transform.position;
		stick.meMoving = Drawn("moving", stick.transform, true, "stickMoving");
		stick.meDead = Drawn("dead", stick.transform, false, "stickDead");
		for (int i = 0; i < 3; i++)
			stick.heartList.Add(Drawn("heart", stick.transform, false, "heart"));
		stick.splatList.AddRange(new[] { Art("splat1"), Art("splat2"), Art("splat3") });
		stick.gruntList.AddRange(new[] { Clip("grunt1"), Clip("grunt2") });
		gm.GetComponent<EnemyGenerator>().stickPrefab = stick.gameObject;
	}

	public static void Climber() {
		Common();
		GameObject gm = GameManager(typeof(RpGameManager), typeof(RpLevelManager), typeof(RpLevelButton), typeof(RpObstacleManager));
		RpGameManager manager = gm.GetComponent<RpGameManager>();
		manager.scoreText = Label("scoreText", manager.inGamePanel);
		manager.bestText = Label("bestText", manager.menuPanel);
		manager.healthBar = Make("healthBar", manager.inGamePanel.transform, true, typeof(RectTransform)).transform;
		manager.bgSprite = Drawn("background", null, true, "bg0").GetComponent<SpriteRenderer>();
		manager.grad = Drawn("gradient", null, true, "gradient").transform;

		// Three backgrounds, each with its group of three rock sprites.
		RpObstacleManager obstacles = gm.GetComponent<RpObstacleManager>();
		// spriteLists holds the 3 backgrounds. rockSpriteLists is flat at group * 3 + type, so
		// rock2_1 sits at 2 * 3 + 1 = 7.
		for (int group = 0; group < 3; group++) {
			manager.spriteLists.Add(Art("bg" + group));
			for (int type = 0; type < 3; type++)
				obstacles.rockSpriteLists.Add(Art("rock" + group + "_" + type));
		}
		for (int type = 0; type < 3; type++)
			obstacles.mountainRocks.Add(Block("rock" + type, 7.2f, 3, "rock", RockLayer));
		// Each rock's type is its index, 0 to 2. IndexOf works because the three are distinct
		// objects.
		obstacles.mountainRocks.ForEach(r => r.AddComponent<Rock>().type = obstacles.mountainRocks.IndexOf(r));
		obstacles.spikePref = Block("spike", 1, 1, "spike", RockLayer);
		obstacles.spikePref2 = Block("spike2", 1, 1, "spike2", RockLayer);
		obstacles.spikeBar = Block("spikeBar", 4, 0.5f, "spikeBar", RockLayer);
		obstacles.textpref = Engine.Prefab(new GameObject("marker"));
		obstacles.textpref.AddComponent<TextMesh>();
		obstacles.textpref.AddComponent<Renderer>();
		obstacles.textpref.transform.position = new Vector3(2, 0, 0);

		GameObject player = new GameObject("Player", typeof(LineRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
		manager.player = player.transform;
		ParticleExplosion burst = player.AddComponent<ParticleExplosion>();
		burst.pixPref = Engine.Prefab(new GameObject("pixel", typeof(SpriteRenderer)));
		ParticlePixel pixel = burst.pixPref.AddComponent<ParticlePixel>();
		pixel.speedAmounts = new Vector2(2, 4);
		pixel.scaleAmounts = new Vector2(0.1f, 0.3f);
		pixel.colorAmounts = new Vector2(1.5f, 3);
		burst.parent = new GameObject("particles");
		burst.explosionColor1 = Color.red;
		burst.explosionColor2 = new Color(1, 0.5f, 0);
		burst.partNum = 8;
		RpMovePlayer move = player.AddComponent<RpMovePlayer>();
		move.manager = manager;
		move.smPush = Drawn("push", player.transform, false, "playerPush");
		move.smHold = Drawn("hold", player.transform, true, "playerHold");
		move.posLine1 = Make("linePoint1", player.transform, true).transform;
		move.posLine2 = Make("linePoint2", player.transform, true).transform;
		move.posLine2.localPosition = new Vector3(-1, 0, 0);
		move.hSpeed = -1;
		move.vSpeed = 8;
		move.gruntList.AddRange(new[] { Clip("grunt1"), Clip("grunt2") });
		// This matches the layer Block gave the rocks and spikes.
		move.layer = 1 << RockLayer;

		// The camera is found by the name Common gave it.
		SmoothCamera2D follow = GameObject.Find("Main Camera").AddComponent<SmoothCamera2D>();
		follow.target = player.transform;
		follow.dampTime = 0.2f;
		follow.lockX = true;
	}

	// The persistent objects (made once), the ad and menu objects, and the main camera.
	static void Common() {
		// Each is made only when no object of that name is found, so a second load keeps one of
		// each. SetApplovin, Menu and the camera below are made on every call.
		if (!GameObject.Find("ChartboostPersistentObject"))
			new GameObject("ChartboostPersistentObject").AddComponent<ChartboostPersistentObject>();
		if (!GameObject.Find("IAPPersistentObject")) {
			IAPPersistentObject iap = new GameObject("IAPPersistentObject").AddComponent<IAPPersistentObject>();
			// All three stores share this one array.
			iap.googleIABProductIDs = iap.amazonProductIDs = iap.iTunesProductIDs = new[] { "remove_ads" };
		}
		if (!GameObject.Find("AmazonAdsPersistentObject"))
			new GameObject("AmazonAdsPersistentObject").AddComponent<AmazonAdsPersistentObject>();
		new GameObject("SetApplovin").AddComponent<SetApplovin>().applovin_key = "APPLOVIN_SDK_KEY";
		new GameObject("Menu", typeof(GenericButtons), typeof(ButtonsFunctions), typeof(AdsCaller));
		new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
	}

	// The game manager with the panels, sounds and 20 level buttons that both games' scripts hold
	// under the same names; the menu's panels start shown.
	static GameObject GameManager(Type game, Type levels, Type levelButton, Type other) {
		GameObject gm = new GameObject("GameManager", game, levels, other, typeof(AdsCaller), typeof(AudioSource));
		Component manager = gm.GetComponent(game);
		Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
		foreach (string name in new[] { "bgPanel", "commonPanel", "menuPanel", "levelPanel", "nextLevelPanel", "overPanel", "inGamePanel", "tutoPanel" })
			Set(manager, name, Make(name, canvas, name == "bgPanel" || name == "commonPanel" || name == "menuPanel", typeof(RectTransform)));
		Set(manager, "loseSound", Clip("lose"));
		Set(manager, "winSound", Clip("win"));
		Component list = gm.GetComponent(levels);
		Set(list, "totalLevel", 20);
		// The holder sits under levelPanel, which starts inactive.
		Set(list, "buttonHolder", Make("buttonHolder", Named(canvas, "levelPanel"), true, typeof(RectTransform)).transform);
		// A single 80x80 prefab button, with a Text child "1" set as the level button script's
		// childText.
		GameObject button = Engine.Prefab(new GameObject("LevelButton", typeof(RectTransform)));
		button.AddComponent<Button>();
		((RectTransform)button.transform).sizeDelta = new Vector2(80, 80);
		Text label = Label("Text", button);
		label.text = "1";
		Set(button.AddComponent(levelButton), "childText", label);
		Set(list, "buttonPrefab", button);
		return gm;
	}

	/// <summary>
	/// Only public fields are found. A name the script lacks makes GetField give null and SetValue
	/// throw.
	/// </summary>
	static void Set(object script, string field, object value) { script.GetType().GetField(field).SetValue(script, value); }

	/// <summary>
	/// Only direct children are searched, and it throws when none has the name.
	/// </summary>
	static Transform Named(Transform parent, string name) { return parent.Cast<Transform>().First(t => t.name == name); }

	static GameObject Make(string name, Transform parent, bool active, params Type[] types) {
		// Only RectTransform goes to the constructor, so it is on the object first. The other
		// types are added after the parent and active state are set.
		GameObject g = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
		g.transform.parent = parent;
		g.SetActive(active);
		foreach (Type t in types.Where(t => t != typeof(RectTransform)))
			g.AddComponent(t);
		return g;
	}

	static Text Label(string name, GameObject parent) {
		return Make(name, parent.transform, true, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
	}

	static GameObject Drawn(string name, Transform parent, bool active, string art) {
		GameObject g = Make(name, parent, active, typeof(SpriteRenderer));
		g.GetComponent<SpriteRenderer>().sprite = Art(art);
		return g;
	}

	// A prefab with a sprite and a box collider.
	static GameObject Block(string name, float width, float height, string art, int layer = 0) {
		GameObject g = Engine.Prefab(new GameObject(name));
		g.layer = layer;
		g.AddComponent<SpriteRenderer>().sprite = Art(art);
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return g;
	}

	/// <summary>
	/// Placeholder art carries only a name, which show prints.
	/// </summary>
	static Sprite Art(string name) { return new Sprite { name = name }; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
