using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void CanKillEnemy_AKindDiesOnlyToItsOwnAttackAndAnAttackKillsOneKind()
	{
		using (new Play())
		{
			Singleton s = Singleton.GetInstance();
			Assert.True(s.CanKillEnemy("Enemy2", Singleton.KillType.gun));
			Assert.False(s.CanKillEnemy("Enemy4", Singleton.KillType.gun));
			s.SetKillType("Enemy1", Singleton.KillType.jump);
			Assert.False(s.CanKillEnemy("Enemy2", Singleton.KillType.jump));
			Assert.True(s.CanKillEnemy("Enemy1", Singleton.KillType.jump));
			Assert.False(s.CanKillEnemy("Enemy1", Singleton.KillType.ball));
			Assert.False(s.CanKillEnemy("Enemy4", Singleton.KillType.jump));
		}
	}

	[Fact]
	public void ADrawingIsGoodWhenTallEnoughWithMoreThanTwoCellsInEachPart()
	{
		using (Play play = new Play())
		{
			play.ToLevel1();
			play.Run("click btEdit");
			Canvas canvas = GameObject.FindWithTag("Canvas").GetComponent<Canvas>();
			Texture2D look = canvas.entiteCarac.textureCorps;
			int[][] bad = {
				new[] { 2, 5, 3, 5, 4, 5, 5, 5 },
				new[] { 3, 3, 3, 4, 3, 5, 4, 3, 4, 4 },
				new[] { 3, 0, 3, 1, 3, 3, 3, 4, 3, 5 },
			};
			foreach (int[] cells in bad)
			{
				canvas.CleanCanvas();
				play.Draw(0, cells);
				canvas.CreateTexture();
				Assert.False(canvas.IsDrawingGood());
				Assert.Same(look, canvas.entiteCarac.textureCorps);
				Assert.True(canvas.GridShown);
			}
			canvas.CleanCanvas();
			play.Draw(0, 3, 2, 4, 2, 5, 2, 3, 3, 4, 3, 5, 3);
			canvas.CreateTexture();
			Assert.True(canvas.IsDrawingGood());
			Assert.NotSame(look, canvas.entiteCarac.textureCorps);
			Assert.False(canvas.GridShown);
		}
	}
}
