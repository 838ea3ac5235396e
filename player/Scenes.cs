// The player's scenes and prefabs, built in code: the plainest objects (names, tags, layers,
// components, inspector fields) that each scene's scripts look up. No art: renderers stay blank.
using UnityEngine;

public static class Scenes
{
	const int GroundLayer = 8;
	static GameObject hero, canvas, background, projectile, gun, dialogueGui, carriedKey;
	static AudioClip sdDie, sdKey, sdJump, sdShoot, sdDoor, sdError, sdHit, music;

	public static void Register()
	{
		// The clips are created before Prefabs runs because it copies these references into the
		// prefabs' fields; a clip made later would leave those fields null.
		Engine.RegisterLayer(GroundLayer, "Ground");
		sdDie = new AudioClip("die");
		sdKey = new AudioClip("key");
		sdJump = new AudioClip("jump");
		sdShoot = new AudioClip("shoot");
		sdDoor = new AudioClip("door");
		sdError = new AudioClip("error");
		sdHit = new AudioClip("hit");
		music = new AudioClip("music");
		Prefabs();
		Engine.RegisterScene("Title", Title);
		// Eleven level scenes, Level0 to Level10, are all built by Level with their number.
		for (int i = 0; i <= 10; i++)
		{
			// Each pass gets its own copy because the lambdas would otherwise share the loop
			// variable and all build Level11, its value after the loop.
			int levelID = i;
			Engine.RegisterScene("Level" + i, () => Level(levelID));
		}
		// EndScreen holds only the camera.
		Engine.RegisterScene("EndScreen", () => MainCamera());
	}

	/// <summary>A scene object, or a prefab part when prefab is set (the root, or its parent).</summary>
	static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null, bool prefab = false)
	{
		// Prefab parts get their parent from Engine.NewPrefab, which leaves a root inactive and a
		// child active; a scene object is parented afterwards.
		GameObject go = prefab ? Engine.NewPrefab(name, parent ? parent.transform : null) : new GameObject(name);
		if (!prefab && parent)
			go.transform.parent = parent.transform;
		go.tag = tag;
		// Only x and y are set and z stays as it was, so a depth has to be set after Make, as for
		// the canvas and the camera.
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
		return go;
	}

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, float cy = 0)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		// cy shifts the box's centre up or down from the object's position; only the enemies'
		// stomp trigger uses it.
		box.center = new Vector2(0, cy);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Sprite(string name, float x, float y, float w, float h, string tag, bool trigger)
	{
		GameObject go = Make(name, x, y, tag);
		go.AddComponent<SpriteRenderer>();
		Box(go, w, h, trigger);
		return go;
	}

	static void Prefabs()
	{
		hero = Make("Hero", 0, 0, "Hero", null, true);
		hero.AddComponent<Rigidbody2D>();
		// With a Rigidbody2D and a solid box, the hero falls under the stub's gravity and is
		// lifted onto the ground's top.
		Box(hero, 1, 1, false);
		Hero h = hero.AddComponent<Hero>();
		h.speedMin = 3;
		h.speedMax = 6;
		h.massMin = 1;
		h.massMax = 2;
		h.jumpForceMin = 400;
		h.jumpForceMax = 1000;
		h.coefNewJump = 100;
		h.speedAnimRun = 0.3f;
		h.amplitudeAnimRun = 0.1f;
		h.sdDie = sdDie;
		h.sdKey = sdKey;
		h.sdJump = sdJump;
		h.sdShoot = sdShoot;
		HeroCaracteristique carac = hero.AddComponent<HeroCaracteristique>();
		hero.AddComponent<HeroTrigger>();
		Make("groundCheckL", -0.45f, -0.6f, "Untagged", hero, true);
		Make("groundCheckR", 0.45f, -0.6f, "Untagged", hero, true);
		// The same body object serves as both the characteristics' corps and the hero's Body.
		carac.corps = h.Body = Make("body", 0, 0, "Untagged", hero, true);
		carac.corps.AddComponent<Renderer>();
		carac.jambe = Make("leg", 0, 0, "Untagged", hero, true);
		carac.jambe.AddComponent<Renderer>();
		AnimationJambe leg = carac.jambe.AddComponent<AnimationJambe>();
		leg.hero = h;
		leg.coefSpeed = 10;
		h.Feet = Make("feet", 0, -0.4f, "Untagged", hero, true);
		// The feet box spans local y -0.6 to -0.2, reaching 0.1 below the hero's own box (-0.5 to
		// 0.5). Because it shares the hero's Rigidbody2D, it never pairs with the hero's own box.
		Box(h.Feet, 0.3f, 0.4f, true);
		h.Feet.AddComponent<FeetTrigger>();
		Make("heroParticles", 0, 0, "Untagged", hero, true).AddComponent<ParticleSystem>();

		GameObject pixel = Make("Pixel", 0, 0, "Untagged", null, true);
		pixel.AddComponent<Renderer>();
		pixel.AddComponent<BoxCollider>();
		pixel.AddComponent<Pixel>();
		canvas = Make("Canvas", 0, 0, "Canvas", null, true);
		// At z -1 the canvas sits in front of the level's objects, which are at z 0.
		canvas.transform.localPosition = new Vector3(0, 0, -1);
		Canvas c = canvas.AddComponent<Canvas>();
		c.prefabPixel = pixel;
		c.LargeurUnity = 4;

		background = Make("Background", 0, 0, "Background", null, true);
		background.AddComponent<Renderer>();
		background.AddComponent<BackGround>();
		background.AddComponent<BackgroundParallax>().coefParallax = 0.5f;

		projectile = Make("Projectile", 0, 0, "Untagged", null, true);
		// Kinematic means no gravity, so the projectile moves only by the velocity set on it.
		projectile.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(projectile, 0.3f, 0.3f, true);
		projectile.AddComponent<SpriteRenderer>();
		Projectile p = projectile.AddComponent<Projectile>();
		p.velocity = 12;
		p.speedRotation = 20;
		// h is the hero prefab's Hero script, so the hero prefab carries the projectile and gun
		// prefab references.
		h.projectileClass = projectile;
		gun = Make("gun", 0, 0, "Untagged", null, true);
		gun.AddComponent<SpriteRenderer>();
		h.gunClass = gun;

		carriedKey = Make("CarriedKey", 0, 0, "Key", null, true);
		carriedKey.AddComponent<SpriteRenderer>();
		Box(carriedKey, 0.5f, 0.5f, true);

		dialogueGui = Make("GUIDialogue", 0, 0, "Untagged", null, true);
		// These are four text lines, Ligne1 to Ligne4, then three options numbered 1 to 3 and an
		// OK button, all parts of one dialogue prefab.
		for (int i = 1; i <= 4; i++)
			Make("Ligne" + i, 0, 0, "Untagged", dialogueGui, true).AddComponent<GUIText>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject option = Make("Option" + i, 0, 0, "Untagged", dialogueGui, true);
			option.AddComponent<GUITexture>();
			option.AddComponent<OptionDeDialogue>().numeroOption = i;
		}
		GameObject ok = Make("ButtonOk", 0, 0, "Untagged", dialogueGui, true);
		ok.AddComponent<GUITexture>();
		ok.AddComponent<ButtonOk>();
	}

	static void MainCamera()
	{
		// Make leaves z at 0, so the position is set again to put the camera at z -10, behind the
		// scene.
		GameObject camera = Make("Main Camera", 0, 1.5f, "MainCamera");
		camera.transform.position = new Vector3(0, 1.5f, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
	}

	static GameObject Button(string name)
	{
		GameObject go = Make(name, 0, 0);
		// A GUITexture is what the player's click command looks for, so each button can be clicked
		// while it is enabled.
		go.AddComponent<GUITexture>();
		return go;
	}

	static void Title()
	{
		MainCamera();
		GameObject m = Make("Music", 0, 0);
		m.AddComponent<AudioSource>();
		m.AddComponent<Music>().music = music;
		Button("btPlay").AddComponent<BtPlay>();
	}

	/// <summary>
	/// A flat ground from x -20 to 40, top at 0, the spawn at x 0. Level1 learns right (dialogues on
	/// the way), Level2 left (the key behind), Level3 jump (the key up high); from Level4 enemies and
	/// the ball to the right, spikes to the left, the key hidden; from Level6 a gun.
	/// </summary>
	static void Level(int levelID)
	{
		MainCamera();
		// Each level gets its own GameEngine with the level number, the prefabs and the clips it
		// uses.
		GameEngine engine = Make("GameEngine", 0, 0).AddComponent<GameEngine>();
		engine.levelID = levelID;
		engine.heroClass = hero;
		engine.canvasClass = canvas;
		engine.backgroundClass = background;
		engine.sdKey = sdKey;
		engine.sdDoor = sdDoor;
		engine.sdError = sdError;
		Button("hudKey");
		Button("hudGun");
		GameObject btEdit = Button("btEdit");
		btEdit.AddComponent<BtEdit>();
		Button("btRetry").AddComponent<BtRetry>();
		Make("Spawner", 0, 1).AddComponent<Spawner>();
		// The ground is 60 wide at x 10, so it spans -20 to 40, and 1 high at y -0.5, so its top
		// is at 0. Being solid with no Rigidbody2D, it is the ground the stub's physics lands
		// bodies on.
		Sprite("ground", 10, -0.5f, 60, 1, "ground", false).layer = GroundLayer;
		// The key sits at x 3, y 0.5, except at x -3 in Level2 and y 1.9 in Level3.
		float keyX = levelID == 2 ? -3 : 3, keyY = levelID == 3 ? 1.9f : 0.5f;
		GameObject key = Sprite("Key", keyX, keyY, 0.5f, 0.5f, "Key", true);
		// The door stands at x 8 in Level1 and x 6 elsewhere.
		Sprite("Door", levelID == 1 ? 8 : 6, 0.75f, 1, 1.5f, "Door", true);

		if (levelID == 0)
		{
			Button("btValidate").AddComponent<BtEdit>();
			Make("PngFileFinder", 0, 0).AddComponent<PngFileFinder>();
		}
		if (levelID == 1)
		{
			Dialogue("Dialogue", 2, "Welcome", "Walk on to the door", null, null);
			Dialogue d = Dialogue("DialogueOptions", 4, "Which way?", "Left", "Right", null);
			d.ligne2IsOption = d.ligne3IsOption = true;
		}
		if (levelID == 4)
		{
			Make("TextureEnnemi", 0, 0, "TextureEnnemi").AddComponent<TextureEnnemi>();
			Button("btEdit2").AddComponent<BtEdit>();
			Make("EditorOnly", 0, 0, "EditorOnly");
			// In Level4 btEdit is disabled, so only btEdit2 can be clicked.
			btEdit.GetComponent<GUITexture>().enabled = false;
		}
		// Levels 0 to 3 end here; the later levels add enemies, the ball and spikes.
		if (levelID < 4)
			return;
		// From Level4 the key has alpha 0 and its collider is off, so it neither shows nor
		// triggers until a script changes these.
		key.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		key.GetComponent<BoxCollider2D>().enabled = false;
		Enemy(1, 10, 0, false);
		Enemy(2, 15, 1, false);
		// Only Enemy3 carries the key, and only in Level5.
		Enemy(3, 22, 1, levelID == 5);
		// Each pair of zones brackets a walker: 13 to 17 around Enemy2 at 15, and 20 to 24 around
		// Enemy3 at 22. Enemy1 has speed 0 and needs none.
		Patrol(13, 17);
		Patrol(20, 24);
		GameObject ball = Sprite("Ball", 16.5f, 0.25f, 0.5f, 0.5f, "Ball", false);
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<Ball>().coefSlowDown = 0.99f;
		Sprite("Spikes", -4, 0.2f, 1, 0.4f, "Spikes", true).AddComponent<SpikesTrigger>();
		if (levelID >= 6)
			Sprite("Gun", 2, 0.5f, 0.5f, 0.5f, "Gun", true);
	}

	static Dialogue Dialogue(string name, float x, string ligne1, string ligne2, string ligne3, string ligne4)
	{
		GameObject zone = Make(name, x, 1);
		// The zone is 0.5 wide and 2 high at y 1, so it covers y 0 to 2 above the ground.
		Box(zone, 0.5f, 2, true);
		Dialogue d = zone.AddComponent<Dialogue>();
		d.prefabGUIDialogue = dialogueGui;
		d.ligne1 = ligne1;
		d.ligne2 = ligne2;
		d.ligne3 = ligne3;
		d.ligne4 = ligne4;
		return d;
	}

	/// <summary>Enemy1 to 3 (tag and name), standing when speed is 0; its trigger tops it for stomps.</summary>
	static void Enemy(int kind, float x, float speed, bool hasKey)
	{
		// At y 0.4 the 0.8-high box spans 0 to 0.8, standing on the ground's top.
		GameObject go = Make("Enemy" + kind, x, 0.4f, "Enemy" + kind);
		go.AddComponent<Renderer>();
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(go, 0.8f, 0.8f, false);
		Enemy e = go.AddComponent<Enemy>();
		e.speed = speed;
		e.hasKey = hasKey;
		e.keyClass = carriedKey;
		e.sdHit = sdHit;
		e.sdError = sdError;
		GameObject top = Make("EnemyTrigger", 0, 0.4f, "EnemyTrigger", go);
		// The trigger sits at world y 0.8 with its centre 0.35 lower, so the box spans y 0.05 to
		// 0.85 and x ±0.5. That is wider and a little higher than the enemy's own box, and sharing
		// the enemy's Rigidbody2D, it never pairs with it.
		Box(top, 1, 0.8f, true, -0.35f);
		top.AddComponent<EnemyTrigger>().parent = e;
		GameObject mouse = Make("MouseTrigger", 0, 0, "Untagged", go);
		// At z -1 this trigger is nearer than the enemy at z 0, so the engine's pointer test picks
		// it and its MouseTrigger gets the mouse messages.
		mouse.transform.localPosition = new Vector3(0, 0, -1);
		Box(mouse, 1, 1, true);
		mouse.AddComponent<MouseTrigger>().parent = e;
		Make("particles", 0, 0, "Untagged", go).AddComponent<ParticleSystem>();
	}

	/// <summary>The zones that turn a walking enemy: right at the left end, left at the right end.</summary>
	static void Patrol(float left, float right)
	{
		// The zones are told apart only by their GoRight and GoLeft tags.
		Sprite("GoRight", left, 0.5f, 0.5f, 1, "GoRight", true).AddComponent<Dummy>();
		Sprite("GoLeft", right, 0.5f, 0.5f, 1, "GoLeft", true).AddComponent<Dummy>();
	}
}
