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
}
