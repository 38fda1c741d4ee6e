using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneInitialisesTheSdkAndReachesTheMenuThroughLoading()
	{
		Play.Fresh(null);
		Assert.Equal(1, Play.SdkInitCount);
		Assert.True(Play.HealthNoticeShown);
		// InitManager waits 3 s of frames before it loads "loading".
		Assert.Equal(3f, Play.LoadingReachedAt);
		Assert.True(ApplicationInitialization.IsInitialized);
		Assert.Equal(new[] { "GAME_START" }, Play.AdsAtMenu);
		Assert.True(Play.BannerAtMenu);
	}
}
