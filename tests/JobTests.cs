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
		return typeof(Hero).GetField("currentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(hero).ToString();
	}

	[Fact]
	public void Job02_DrawTheHero()
	{
		using (Play play = new Play())
		{
			play.Run("click btPlay", "frames 11");
			Canvas canvas = GameObject.FindWithTag("Canvas").GetComponent<Canvas>();
			Assert.False(canvas.GridShown);
			play.Run("frames 1");
			Assert.True(canvas.GridShown);
			Assert.Equal("stopped", State(GameEngine.instance.hero));
			play.Run("frames 20");
			play.Draw(0, 7, 7);
			Assert.True(canvas.Grille[7][7].Colored);
			play.Draw(1, 7, 7);
			Assert.False(canvas.Grille[7][7].Colored);
			play.DrawHero();
			string printed = play.Run("click btValidate", "frames 1", "print body");
			Assert.Contains("...###....\n...###....\n...###....\n..........\n..........\n..........", printed.Replace("\r", ""));
			Hero hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
			BoxCollider2D box = hero.GetComponent<BoxCollider2D>();
			Assert.Equal(0.3f, box.size.x, 3);
			Assert.Equal(0.6f, box.size.y, 3);
			Assert.Equal(-0.2f, box.center.y, 3);
			Assert.Equal(1.18f, hero.rigidbody2D.mass, 3);
			Assert.Equal(3.54f, hero.velocity, 3);
			Assert.Equal(643f, hero.jumpForce, 1);
			Assert.Equal(0.928f, Play.Get<AudioSource>("Music").pitch, 3);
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
			play.Run("click btEdit");
			Hero hero = GameEngine.instance.hero;
			Assert.Equal("stopped", State(hero));
			Assert.True(GameObject.FindWithTag("Canvas").GetComponent<Canvas>().GridShown);
			play.Draw(0, 6, 0, 6, 1, 6, 2, 6, 3, 6, 4, 6, 5, 6, 6, 6, 7);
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
			play.Run("load Level4", "frames 13");
			Assert.Null(GameObject.FindWithTag("Hero"));
			Canvas canvas = GameObject.FindWithTag("Canvas").GetComponent<Canvas>();
			Assert.True(canvas.GridShown);
			Assert.False(canvas.Grille[0][3].Colored);
			play.Draw(0, 2, 2, 3, 2, 2, 3);
			play.Run("click btEdit2", "frames 1");
			Texture2D look = GameObject.FindWithTag("TextureEnnemi").GetComponent<TextureEnnemi>().textureEnnemi;
			Assert.Equal(Color.red, look.GetPixel(3, 2));
			foreach (string enemy in new[] { "Enemy1", "Enemy3" })
				Assert.Same(look, Play.Get<Renderer>(enemy).material.mainTexture);
			Assert.NotNull(GameObject.FindWithTag("Hero"));
			Assert.Null(GameObject.FindWithTag("EditorOnly"));
			Assert.Null(GameObject.Find("btEdit2"));
			Assert.True(Play.Get<GUITexture>("btEdit").enabled);
			play.Run("load Level5", "frames 1");
			Assert.Same(look, Play.Get<Renderer>("Enemy1").material.mainTexture);
			play.Run("load Level4", "frames 20");
			Assert.NotNull(GameObject.FindWithTag("Hero"));
			Assert.False(canvas.GridShown);
		}
	}
}
