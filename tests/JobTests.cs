/*
 * Drives the game end to end through the Play harness: each test starts a game, from the menu or
 * from a named scene, and feeds it script commands such as frames, click, key, keydown, keyup,
 * load, mouse and gui. It then checks the text Run returns, with its [audio] and [particles]
 * lines, and live state read through GameEngine.instance, Singleton.GetInstance() and Play.Get.
 * Game state carries from one Run call to the next, so the assertions depend on the order of the
 * calls and their frame counts. Every test disposes its Play at the end, and Job12 also disposes a
 * Folder.
 */
using System.Linq;

using UnityEngine;
using Xunit;

/// <summary>One short test a job of DESIGN.md, played through the player.</summary>
public class JobTests
{
	[Fact]
	public void Job01_PlayOpensLevel0AndTheMusicLivesOn()
	{
		using (Play play = new Play())
		{
			// Clicking btPlay starts the music with looping on, sets levelID to 0 and removes the
			// play button, so btPlay is no longer found by name.
			string printed = play.Run("frames 1", "click btPlay", "frames 1");
			Assert.Contains("[audio] Music: music", printed);
			Assert.Equal(0, GameEngine.instance.levelID);
			AudioSource music = Play.Get<AudioSource>("Music");
			Assert.True(music.loop);
			Assert.Null(GameObject.Find("btPlay"));
		}
	}

	static object State(Hero hero)
	{
		// Reads Hero's private currentState field by reflection and returns its ToString, so tests
		// compare states by name ("stopped", "idle"). If the field is renamed, GetField gives null
		// and this throws NullReferenceException.
		return typeof(Hero).GetField("currentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(hero).ToString();
	}

	[Fact]
	public void Job02_DrawTheHero()
	{
		using (Play play = new Play())
		{
			play.Run("click btPlay", "frames 11");
			Canvas canvas = GameObject.FindWithTag("Canvas").GetComponent<Canvas>();
			// The grid appears on the twelfth frame after btPlay: it is not shown after 11 frames
			// and is shown after one more.
			Assert.False(canvas.GridShown);
			play.Run("frames 1");
			Assert.True(canvas.GridShown);
			Assert.Equal("stopped", State(GameEngine.instance.hero));
			play.Run("frames 20");
			// Draw takes a mode and then cell coordinate pairs: mode 0 colours cell (7,7) and mode
			// 1 clears it again, as the two Grille asserts show.
			play.Draw(0, 7, 7);
			Assert.True(canvas.Grille[7][7].Colored);
			play.Draw(1, 7, 7);
			Assert.False(canvas.Grille[7][7].Colored);
			play.DrawHero();
			string printed = play.Run("click btValidate", "frames 1", "print body");
			// Removing \r makes the printed body rows match the \n-joined expected text whatever
			// line endings the output uses.
			Assert.Contains("...###....\n...###....\n...###....\n..........\n..........\n..........", printed.Replace("\r", ""));
			Hero hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
			BoxCollider2D box = hero.GetComponent<BoxCollider2D>();
			// Assert.Equal with a third argument rounds both values to that many decimal places,
			// so these pin the collider, mass, velocity, jump force and music pitch that the drawn
			// hero yields.
			Assert.Equal(0.3f, box.size.x, 3);
			Assert.Equal(0.6f, box.size.y, 3);
			Assert.Equal(-0.2f, box.center.y, 3);
			Assert.Equal(1.18f, hero.rigidbody2D.mass, 3);
			Assert.Equal(3.54f, hero.velocity, 3);
			Assert.Equal(643f, hero.jumpForce, 1);
			Assert.Equal(0.928f, Play.Get<AudioSource>("Music").pitch, 3);
			// A valid hero hides the grid and moves levelID from 0 to 1.
			Assert.False(canvas.GridShown);
			Assert.Equal(1, GameEngine.instance.levelID);
		}
	}

	[Fact]
	public void Job02_ABadDrawingKeepsTheGrid()
	{
		using (Play play = new Play())
		{
			play.Run("click btPlay", "frames 30");
			// A single coloured cell at (4,4) is rejected: the error sound plays, the grid stays
			// up and levelID stays 0.
			play.Draw(0, 4, 4);
			string printed = play.Run("click btValidate", "frames 1");
			Assert.Contains("[audio] Main Camera: error", printed);
			Assert.True(GameObject.FindWithTag("Canvas").GetComponent<Canvas>().GridShown);
			Assert.Equal(0, GameEngine.instance.levelID);
		}
	}

	[Fact]
	public void Job03_RedrawTheHeroInALevel()
	{
		using (Play play = new Play())
		{
			play.ToLevel1();
			// In a level, btEdit toggles editing: the first click stops the hero and shows the
			// grid.
			play.Run("click btEdit");
			Hero hero = GameEngine.instance.hero;
			Assert.Equal("stopped", State(hero));
			Assert.True(GameObject.FindWithTag("Canvas").GetComponent<Canvas>().GridShown);
			play.Draw(0, 6, 0, 6, 1, 6, 2, 6, 3, 6, 4, 6, 5, 6, 6, 6, 7);
			// After eight more cells whose first coordinate is 6, the second click returns the
			// hero to idle with a 0.4 by 0.8 collider and a nombrePixel of 26.
			play.Run("click btEdit");
			Assert.Equal("idle", State(hero));
			Assert.Equal(0.4f, hero.GetComponent<BoxCollider2D>().size.x, 3);
			Assert.Equal(0.8f, hero.GetComponent<BoxCollider2D>().size.y, 3);
			Assert.Equal(26, hero.GetComponent<HeroCaracteristique>().nombrePixel);
		}
	}

	[Fact]
	public void Job10_TheEnemiesLook()
	{
		using (Play play = new Play())
		{
			play.ToLevel1();
			Hero hero = GameEngine.instance.hero;
			play.Run("load Level4", "frames 13", "click btRetry", "frames 13");
			// The same hero instance is kept while no active object carries the Hero tag, and the
			// grid starts blank at [0][3].
			Assert.Same(hero, GameEngine.instance.hero);
			Assert.Null(GameObject.FindWithTag("Hero"));
			Canvas canvas = GameObject.FindWithTag("Canvas").GetComponent<Canvas>();
			Assert.True(canvas.GridShown);
			Assert.False(canvas.Grille[0][3].Colored);
			play.Draw(0, 2, 2, 3, 2, 2, 3);
			play.Run("click btEdit2", "frames 1");
			Texture2D look = GameObject.FindWithTag("TextureEnnemi").GetComponent<TextureEnnemi>().textureEnnemi;
			// Pixel (3,2) matches drawn cell (3,2), and Assert.Same shows that Enemy1 and Enemy3
			// share one Texture2D rather than copies.
			Assert.Equal(Color.red, look.GetPixel(3, 2));
			foreach (string enemy in new[] { "Enemy1", "Enemy3" })
				Assert.Same(look, Play.Get<Renderer>(enemy).material.mainTexture);
			// Once btEdit2 is clicked, the hero is back, the EditorOnly objects and btEdit2 are
			// gone, and btEdit is enabled again.
			Assert.NotNull(GameObject.FindWithTag("Hero"));
			Assert.Null(GameObject.FindWithTag("EditorOnly"));
			Assert.Null(GameObject.Find("btEdit2"));
			Assert.True(Play.Get<GUITexture>("btEdit").enabled);
			// The look outlives scene loads: Level5's Enemy1 gets the same texture. A second visit
			// to Level4 skips the editing step, so after 20 frames the hero is there and the grid
			// stays hidden.
			play.Run("load Level5", "frames 1");
			Assert.Same(look, Play.Get<Renderer>("Enemy1").material.mainTexture);
			play.Run("load Level4", "frames 20");
			Assert.NotNull(GameObject.FindWithTag("Hero"));
			Assert.False(canvas.GridShown);
		}
	}

	[Fact]
	public void Job04_LearnKeys()
	{
		using (Play play = new Play())
		{
			play.ToLevel1();
			Singleton s = Singleton.GetInstance();
			// A key command gives a KeyCode number. At level 1, 100 becomes keyRight and 113 does
			// not replace it.
			play.Run("key 100", "key 113");
			Assert.Equal((KeyCode)100, s.keyRight);
			// At Level2, pressing 100 again leaves keyLeft at None until a key not yet bound, 97,
			// is pressed.
			play.Run("load Level2", "frames 1", "key 100");
			Assert.Equal(KeyCode.None, s.keyLeft);
			play.Run("key 97");
			Assert.Equal((KeyCode)97, s.keyLeft);
			// Level3 binds jump to 119 and Level6 binds shoot to 115.
			play.Run("load Level3", "frames 1", "key 119", "load Level6", "frames 1", "key 115");
			Assert.Equal((KeyCode)119, s.keyJump);
			Assert.Equal((KeyCode)115, s.keyShoot);
		}
	}

	[Fact]
	public void Job04_AGameStartedAtALevelKeepsTheDebugKeys()
	{
		using (Play play = new Play("Level9"))
		{
			// Starting straight at a scene gives default bindings, here keyRight = RightArrow.
			Assert.Equal(KeyCode.RightArrow, Singleton.GetInstance().keyRight);
			// Backspace plus 60 frames takes Level9 to levelID 10. The next one leaves no object
			// named GameEngine, though a main camera still exists.
			play.Run("key Backspace", "frames 60");
			Assert.Equal(10, GameEngine.instance.levelID);
			play.Run("key Backspace", "frames 60");
			Assert.Null(GameObject.Find("GameEngine"));
			Assert.NotNull(Camera.main);
		}
	}

	[Fact]
	public void Job05_MoveAndJump()
	{
		using (Play play = new Play("Level5"))
		{
			// Holding RightArrow for 30 frames from rest brings the hero to x 2.25, to 2 decimals,
			// and changes its body and leg scales.
			play.Run("frames 30", "keydown RightArrow", "frames 30");
			Hero hero = GameEngine.instance.hero;
			Assert.Equal(2.25f, hero.transform.position.x, 2);
			Assert.NotEqual(1f, hero.transform.localScale.y);
			Assert.NotEqual(1f, Play.Get<Transform>("leg").localScale.x);
			Vector3 camera = Camera.main.transform.position;
			// The camera follows past x 0.5, and the Background sits at half the camera's x.
			Assert.True(camera.x > 0.5f);
			Assert.Equal(camera.x * 0.5f, GameObject.FindWithTag("Background").transform.position.x, 3);
			// A jump plays its sound, gives an upward velocity and squashes the body below scale
			// 1.
			string printed = play.Run("keyup RightArrow", "frames 1", "key UpArrow");
			Assert.Contains("[audio] Main Camera: jump", printed);
			Assert.True(hero.rigidbody2D.velocity.y > 0);
			Assert.True(hero.transform.localScale.y < 1);
			// A second UpArrow 5 frames later prints no jump. After 60 more frames the hero is at
			// y 0.5 with scale 1 again.
			Assert.DoesNotContain("jump", play.Run("frames 5", "key UpArrow"));
			play.Run("frames 60");
			Assert.Equal(0.5f, hero.transform.position.y, 2);
			Assert.Equal(1f, hero.transform.localScale.y, 2);
		}
	}

	[Fact]
	public void Job06_TheGun()
	{
		using (Play play = new Play("Level6"))
		{
			// Walking right for 30 frames picks the gun up: the Gun object goes, the hud icon
			// shows and a gun(Clone) is parented to the hero.
			play.Run("frames 30", "keydown RightArrow", "frames 30", "keyup RightArrow", "frames 1");
			Assert.True(GameObject.Find("hudGun").activeSelf);
			Assert.Null(GameObject.Find("Gun"));
			Assert.NotNull(GameObject.FindWithTag("Hero").transform.Find("gun(Clone)"));
			// A tap of LeftArrow before Space sends the shot to the left of the hero, with a
			// nonzero z rotation.
			string printed = play.Run("key LeftArrow", "key Space");
			Assert.Contains("[audio] Main Camera: shoot", printed);
			Transform projectile = GameObject.Find("Projectile(Clone)").transform;
			Assert.True(projectile.position.x < GameEngine.instance.hero.transform.position.x);
			Assert.NotEqual(0f, projectile.rotation.eulerAngles.z);
			// The projectile lasts more than 28 frames after the shot and is gone by the 30th.
			play.Run("frames 28");
			Assert.NotNull(GameObject.Find("Projectile(Clone)"));
			play.Run("frames 2");
			Assert.Null(GameObject.Find("Projectile(Clone)"));
		}
	}

	[Fact]
	public void Job07_EachKindDiesToTheAttackThatFirstKilledIt()
	{
		using (Play play = new Play("Level6"))
		{
			// Singleton records, for each enemy kind, the attack that first killed it.
			Singleton s = Singleton.GetInstance();
			Assert.True(Play.Get<Rigidbody2D>("Enemy3").velocity.x > 0);
			// Within 100 frames, kind 2 dies to a ball with particles and the hit sound, and
			// Enemy3 turns from moving right to moving left.
			string printed = play.Run("frames 100");
			Assert.Equal(Singleton.KillType.ball, s.enemy2);
			Assert.Contains("[particles] particles(Clone)", printed);
			Assert.Contains("[audio] Main Camera: hit", printed);
			Assert.True(Play.Get<Rigidbody2D>("Enemy3").velocity.x < 0);
			// Walking right and shooting kills Enemy1 by gun.
			play.Run("keydown RightArrow", "frames 70", "keyup RightArrow", "frames 1", "key Space", "frames 20");
			Assert.Equal(Singleton.KillType.gun, s.enemy1);
			Assert.Null(GameObject.Find("Enemy1"));
			// Clicking MouseTrigger records kind 3 as a mouse kill, plays the key sound and frees
			// the Key, whose collider turns on and colour turns white.
			printed = play.Run("click MouseTrigger");
			Assert.Equal(Singleton.KillType.mouse, s.enemy3);
			Assert.Contains("[audio] Main Camera: key", printed);
			Assert.True(Play.Get<BoxCollider2D>("Key").enabled);
			Assert.Equal(Color.white, Play.Get<SpriteRenderer>("Key").color);
		}
	}

	[Fact]
	public void Job07_AWrongStompKillsTheHero()
	{
		using (Play play = new Play("Level5"))
		{
			// Kind 1 is first killed by mouse. After Level5 is reloaded, the run and jump into
			// Enemy1 fails: the error and die sounds play and Enemy1 stays.
			play.Run("click MouseTrigger", "frames 30");
			Assert.Equal(Singleton.KillType.mouse, Singleton.GetInstance().enemy1);
			play.Run("load Level5", "frames 30", "keydown RightArrow", "frames 100", "key UpArrow", "frames 28", "keyup RightArrow");
			string printed = play.Run("frames 40");
			Assert.Contains("[audio] Main Camera: error", printed);
			Assert.Contains("[audio] Main Camera: die", printed);
			Assert.NotNull(GameObject.Find("Enemy1"));
		}
	}

	[Fact]
	public void Job07_ADyingEnemyFreesTheKeyItCarries()
	{
		using (Play play = new Play("Level5"))
		{
			// The carried key starts with its collider off and after 60 frames follows Enemy3's x,
			// to 1 decimal.
			BoxCollider2D key = Play.Get<BoxCollider2D>("CarriedKey(Clone)");
			Assert.False(key.enabled);
			play.Run("frames 60");
			Assert.Equal(Play.Get<Transform>("Enemy3").position.x, key.transform.position.x, 1);
			// InvariantCulture writes the x with a '.' whatever the machine's culture. Pressing
			// and releasing at that x and y 0.4 turns the key's collider on.
			play.Run("mouse " + key.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0.4", "press", "frames 1", "release", "frames 1");
			Assert.True(key.enabled);
		}
	}

	[Fact]
	public void Job08_KeyDoorNextLevel()
	{
		using (Play play = new Play("Level2"))
		{
			// Reaching the door without the key does nothing: no door sound, and levelID is still
			// 2.
			string printed = play.Run("keydown RightArrow", "frames 90", "keyup RightArrow", "frames 60");
			Assert.DoesNotContain("door", printed);
			Assert.Equal(2, GameEngine.instance.levelID);
			// Walking left for 150 frames picks up the key: its sound plays, hudKey shows and the
			// Key object goes.
			printed = play.Run("keydown LeftArrow", "frames 150", "keyup LeftArrow");
			Assert.Contains("[audio] Main Camera: key", printed);
			Assert.True(GameObject.Find("hudKey").activeSelf);
			Assert.Null(GameObject.Find("Key"));
			// Walking back right opens the door and turns it black, and 60 frames later levelID is
			// 3.
			printed = play.Run("keydown RightArrow", "frames 150", "keyup RightArrow");
			Assert.Contains("[audio] Main Camera: door", printed);
			Assert.Equal(Color.black, Play.Get<SpriteRenderer>("Door").color);
			play.Run("frames 60");
			Assert.Equal(3, GameEngine.instance.levelID);
		}
	}

	[Fact]
	public void Job09_DeathAndRetry()
	{
		using (Play play = new Play("Level5"))
		{
			// Walking left for 60 frames kills the hero with particles and the die sound.
			string printed = play.Run("frames 30", "keydown LeftArrow", "frames 60", "keyup LeftArrow");
			Assert.Contains("[particles] heroParticles", printed);
			Assert.Contains("[audio] Main Camera: die", printed);
			GameEngine level = GameEngine.instance;
			// 30 frames later the hero is tilted, with a z rotation above 0, and the same
			// GameEngine still runs.
			play.Run("frames 30");
			Hero hero = level.hero;
			Assert.True(hero.transform.rotation.eulerAngles.z > 0);
			Assert.Same(level, GameEngine.instance);
			// After 30 more frames a new GameEngine exists. The hero read from the old one is back
			// at x 0 and idle.
			play.Run("frames 30");
			Assert.NotSame(level, GameEngine.instance);
			Assert.Equal(0f, hero.transform.position.x);
			Assert.Equal("idle", State(hero));
			level = GameEngine.instance;
			// btRetry replaces the GameEngine at once, without a frame being run.
			play.Run("click btRetry");
			Assert.NotSame(level, GameEngine.instance);
			Assert.Contains("HitEnemey", play.Run("keydown RightArrow", "frames 150"));
		}
	}

	[Fact]
	public void Job11_Dialogue()
	{
		using (Play play = new Play("Level1"))
		{
			// Walking 20 frames into Level1 shows Ligne1 as Welcome, and ButtonOk closes that
			// plain dialogue.
			play.Run("keydown RightArrow", "frames 20");
			Assert.Equal("Welcome", Play.Get<GUIText>("Ligne1").text);
			Assert.True(Play.Get<GUIText>("Ligne1").enabled);
			play.Run("click ButtonOk");
			Dialogue plain = Play.Get<Dialogue>("Dialogue");
			// When GUIDialogue's type derives from UnityEngine.Object, == uses its operator, so a
			// destroyed object counts as null, where Assert.Null would not.
			Assert.True(plain.GUIDialogue == null);
			// 25 frames later the options dialogue colours Ligne2 red and shows Option2 but not
			// Option3. Clicking Option2 stores 2 and closes it.
			play.Run("frames 25");
			Assert.Equal(Color.red, Play.Get<GUIText>("Ligne2").color);
			Assert.True(Play.Get<GUITexture>("Option2").enabled);
			Assert.False(Play.Get<GUITexture>("Option3").enabled);
			Assert.Null(GameObject.Find("ButtonOk"));
			play.Run("click Option2");
			Dialogue options = Play.Get<Dialogue>("DialogueOptions");
			Assert.Equal(2, options.selectedOption);
			Assert.True(options.GUIDialogue == null);
			// Entering both triggers again by hand shows neither dialogue: the next frame prints
			// no ShowDialogue.
			options.OnTriggerEnter2D(GameEngine.instance.hero.collider2D);
			plain.OnTriggerEnter2D(GameEngine.instance.hero.collider2D);
			Assert.DoesNotContain("ShowDialogue", play.Run("frames 1"));
		}
	}

	[Fact]
	public void Job12_BackgroundPicture()
	{
		using (Folder folder = new Folder())
		using (Play play = new Play())
		{
			// The picker's texts come from the Folder's path, its pics subfolder holding bad.png
			// and picture.png, and the Up, Cancel and Select buttons.
			play.Run("click btPlay", "frames 1", "gui Choose a Background picture");
			Assert.Equal(new[] { "Choose png File", folder.Path, "Up", "pics", "Cancel", "Select" }, Play.Gui());
			play.Run("gui2 pics");
			// Inside pics, the fifth and sixth texts are the two files, in that order.
			Assert.Equal(new[] { "bad.png", "picture.png" }, Play.Gui().Skip(4).Take(2));
			play.Run("gui2 picture.png", "frames 1");
			Renderer background = GameObject.FindWithTag("Background").renderer;
			// The chosen picture becomes the Background texture and its full path is kept in
			// m_textPath.
			Assert.Equal("#.#\n##.", background.material.mainTexture.ToString());
			Assert.Equal(System.IO.Path.Combine(folder.Path, "pics", "picture.png"), Play.Get<PngFileFinder>("PngFileFinder").m_textPath);
			// A file that fails to load prints Incorrect texture and leaves the earlier texture in
			// place.
			Assert.Contains("Incorrect texture", play.Run("gui Choose a Background picture", "gui2 pics", "gui2 bad.png", "frames 1"));
			Assert.Equal("#.#\n##.", background.material.mainTexture.ToString());
			// Up goes back to the folder root. Cancel closes the picker, leaving the two texts of
			// the closed state, and clears m_textPath.
			play.Run("gui Choose a Background picture", "gui2 pics", "gui Up");
			Assert.Equal(folder.Path, Play.Gui()[1]);
			play.Run("gui Cancel");
			Assert.Equal(new[] { " ", "Choose a Background picture" }, Play.Gui());
			Assert.Null(Play.Get<PngFileFinder>("PngFileFinder").m_textPath);
		}
	}
}
