using Xunit;

public class AdsTests
{
    [Fact]
    public void a_rewarded_video_in_the_store_adds_1000_cash()
    {
        var play = new Play("{\"rC_U\":1,\"t_C\":500,\"l1\":1,\"sou\":1,\"mus\":1}")
            .Run("Store", "wait 0.5", "click AddCash", "show", "click WatchVideo", "show");
        Assert.Contains("RewardDialog", play.shows[0]);
        Assert.Contains("Unity Ads video shown (rewardedVideo)", play.output);
        Assert.DoesNotContain("RewardDialog", play.shows[1]);
        Assert.Contains("Cash \"1500\"", play.shows[1]);
        Assert.Equal(1500, play.saved("t_C"));
    }

    [Fact]
    public void with_ads_removed_banners_stay_hidden_and_the_rewarded_video_still_plays()
    {
        var play = new Play(prefs: "{\"Removeads\":1}").Run("Store", "wait 0.5", "click AddCash", "click WatchVideo");
        Assert.DoesNotContain(" shown", play.output.Replace("Unity Ads video shown (rewardedVideo)", ""));
        Assert.Contains("Unity Ads video shown (rewardedVideo)", play.output);
        Assert.Equal(1000, play.saved("t_C"));
    }
}
