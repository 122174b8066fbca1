using Xunit;

public class LevelTests
{
    const string seen = "{\"first\":1}";

    [Fact]
    public void the_car_chosen_in_the_store_starts_the_level_and_the_hud_comes_up_after_its_intro()
    {
        var play = new Play("{\"rC_U\":1,\"yC_U\":1,\"l1\":1,\"sou\":1,\"mus\":1}", seen).Run("Store",
            "wait 0.5", "click Next", "click Start", "wait 3.2", "wait 1.1", "click Level1", "wait 2", "show", "wait 1", "show");
        Assert.StartsWith("Level1", play.shows[0]);
        Assert.Contains("\nYellowCar at (0.00, 1.00, 0.00)", play.shows[0]);
        Assert.DoesNotContain("RedCar", play.shows[0]);
        Assert.DoesNotContain("HUD", play.shows[0]);
        Assert.Contains("HUD", play.shows[1]);
        Assert.Contains("timer_text \"04:59\"", play.shows[1]);
        Assert.Contains("AdMob banner shown", play.output);
    }

    [Fact]
    public void reaching_the_finish_completes_the_level_unlocks_the_next_and_pays_its_reward()
    {
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Finish", "wait 1", "show");
        Assert.Contains("CompleteDialog", play.shows[0]);
        Assert.Contains("RateUs", play.shows[0]);
        Assert.DoesNotContain("HUD", play.shows[0]);
        Assert.Contains("time scale 0", play.shows[0]);
        Assert.Contains("analytics event levels_clear", play.output);
        Assert.Equal(1, play.saved("l2"));
        Assert.Equal(0, play.saved("l3"));
        Assert.Equal(5000, play.saved("t_C"));
    }

    [Fact]
    public void a_fallen_platform_is_back_after_a_respawn()
    {
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Platform1", "wait 1", "show",
            "click Respawn", "click FreeRespawn", "show");
        Assert.Matches(@"Platform1 at \(0\.00, -\d", play.shows[0]);
        Assert.Contains("Platform1 at (0.00, 0.00, 300.00)", play.shows[1]);
    }

    [Fact]
    public void menu_after_a_win_opens_level_selection_without_an_exception()
    {
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Finish", "wait 1", "click Menu", "wait 3.5", "show");
        Assert.StartsWith("Menu", play.shows[0]);
        Assert.Contains("LevelsPanel", play.shows[0]);
        Assert.DoesNotContain("Lock2", play.shows[0]);
        Assert.DoesNotContain("Exception", play.output);
    }
}
