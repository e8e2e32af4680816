using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LoadingScreenOpensSelectionAfterAFifthOfASecond()
	{
		Play.Launch("load 12", "wait 0.18");
		Assert.Equal(12, Application.loadedLevel);
		Play.Do("wait 0.04");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Play.Find("Selection"));
	}
}
