using Xunit;

public class RuleTests
{
	[Fact]
	public void AnAttackOwnedByOneKindKillsNoOtherKind()
	{
		using (new Play())
		{
			Singleton s = Singleton.GetInstance();
			s.SetKillType("Enemy1", Singleton.KillType.jump);
			Assert.False(s.CanKillEnemy("Enemy2", Singleton.KillType.jump));
			Assert.True(s.CanKillEnemy("Enemy1", Singleton.KillType.jump));
		}
	}
}
