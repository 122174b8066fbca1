/*
 * Drives the console player through the store, loading and menu scenes, and checks the ad lines it
 * prints along with the cash and flags saved afterwards. Each test seeds data or prefs, runs
 * commands, then reads the printed shows and the files left in its own temp folder.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class AdsTests
{
    [Fact]
    public void a_rewarded_video_in_the_store_adds_1000_cash()
    {
        // Seeded at 500 cash, a single rewarded video must take both the shown Cash text and the
        // saved t_C to 1500, a reward of 1000.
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
        // The rewarded-video line is removed first, so any " shown" left over would have to come
        // from a banner or other ad.
        Assert.DoesNotContain(" shown", play.output.Replace("Unity Ads video shown (rewardedVideo)", ""));
        Assert.Contains("Unity Ads video shown (rewardedVideo)", play.output);
        Assert.Equal(1000, play.saved("t_C"));
    }

    [Fact]
    public void the_audience_network_banner_follows_its_flags_position_and_the_phone_turning()
    {
        var play = new Play().Run("Loading", "wait 0.1", "click AdPosition", "click AdPosition", "click AdPosition", "orient Portrait", "wait 2");
        var banner = play.output.Split('\n').Where(line => line.StartsWith("Audience Network")).ToArray();
        // Each banner line is cut after " at ". The start position is (200, 0), the three
        // AdPosition clicks give TOP, BOTTOM and y 100, and turning to portrait gives y 100 again.
        Assert.Equal(new[] { "(200, 0)", "TOP", "BOTTOM", "y 100", "y 100" }, banner.Select(line => line.Substring(line.IndexOf(" at ") + 4)));
        Assert.Contains("analytics event Main_menu", play.output);

        var flags = new Play(prefs: "{\"first\":1,\"LoadfbBannerMedium\":1,\"DestroyefbBanner\":1}").Run("Menu", "wait 0.1");
        Assert.Contains("Audience Network RECTANGLE_HEIGHT_250 shown at (10, 0)\nAudience Network RECTANGLE_HEIGHT_250 disposed", flags.output);
        Assert.Equal(0, flags.pref("DestroyefbBanner"));

        // Each install reports its own analytics user, the same on every start.
        var user = new Regex("analytics user (\\S+)\n");
        string flags_user = user.Match(flags.output).Groups[1].Value;
        Assert.NotEqual(user.Match(play.output).Groups[1].Value, flags_user);
        Assert.Equal(flags_user, user.Match(flags.Run("Menu", "wait 0.1").output).Groups[1].Value);
    }
}
