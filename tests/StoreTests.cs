/*
 * Exercises the car showroom with seeded cash. It covers browsing with Next and Previous, buying
 * at exactly the price and at one short, Start's loading into level selection, and the back key
 * closing dialogs in turn. The cash_5000 data owns only the first car, and its cash equals the
 * second car's price.
 */
using Xunit;

public class StoreTests
{
    const string cash_5000 = "{\"rC_U\":1,\"t_C\":5000,\"l1\":1,\"sou\":1,\"mus\":1}";

    [Fact]
    public void the_showroom_browses_the_cars_with_their_price_stats_and_buttons()
    {
        // At 0.1s the Cash text is still empty, and it is filled by the next show. The owned first
        // car has Start but neither Buy nor Previous. One Next moves the camera to x 6. Four Nexts
        // reach the 40000 car, which hides Next. Four Previous clicks return to the owned car,
        // where PricePanel is hidden.
        var play = new Play(cash_5000).Run("Store", "wait 0.1", "show", "wait 0.2", "click Next", "wait 1", "show",
            "click Next", "click Next", "click Next", "show", "click Previous", "click Previous", "click Previous", "click Previous", "show");
        Assert.Contains("Cash \"\"", play.shows[0]);
        Assert.Contains("\nStart [button]", play.shows[0]);
        Assert.DoesNotContain("Buy", play.shows[0]);
        Assert.DoesNotContain("Previous", play.shows[0]);
        Assert.Contains("Speed value 0.4", play.shows[0]);
        Assert.Contains("Cash \"5000\"", play.shows[1]);
        Assert.Contains("Price \"5000\"", play.shows[1]);
        Assert.Contains("\nBuy [button]", play.shows[1]);
        Assert.DoesNotContain("Start", play.shows[1]);
        Assert.Contains("\nPrevious [button]", play.shows[1]);
        Assert.Contains("Speed value 0.5", play.shows[1]);
        Assert.Contains("MainCamera at (6.00, 0.00, -10.00)", play.shows[1]);
        Assert.Contains("Price \"40000\"", play.shows[2]);
        Assert.DoesNotContain("Next", play.shows[2]);
        Assert.DoesNotContain("Previous", play.shows[3]);
        Assert.DoesNotContain("PricePanel", play.shows[3]);
    }

    [Fact]
    public void buying_takes_the_price_when_the_cash_is_enough_and_nothing_when_it_is_one_short()
    {
        // With 5000 cash against a 5000 price, the purchase goes through and leaves 0, so an equal
        // amount is enough. With 4999, nothing is taken and the car stays locked.
        var play = new Play(cash_5000).Run("Store", "wait 0.3", "click Next", "click Buy", "show");
        Assert.Contains("Cash \"0\"", play.shows[0]);
        Assert.Contains("\nStart [button]", play.shows[0]);
        Assert.DoesNotContain("Buy", play.shows[0]);
        Assert.Equal(1, play.saved("yC_U"));
        Assert.Equal(0, play.saved("t_C"));

        var short_play = new Play("{\"rC_U\":1,\"t_C\":4999,\"l1\":1,\"sou\":1,\"mus\":1}")
            .Run("Store", "wait 0.3", "click Next", "click Buy", "show", "click CloseNoCash", "show");
        Assert.Contains("\nNotEnoughCash", short_play.shows[0]);
        Assert.Contains("Cash \"4999\"", short_play.shows[0]);
        Assert.DoesNotContain("NotEnoughCash", short_play.shows[1]);
        Assert.Equal(0, short_play.saved("yC_U"));
        Assert.Equal(4999, short_play.saved("t_C"));
    }

    [Fact]
    public void start_shows_the_loading_panel_then_opens_level_selection()
    {
        // Start shows LoadingPanel at once. The scene is still Store at 2.9s and is Menu with
        // LevelsPanel by 3.1s.
        var play = new Play(prefs: "{\"first\":1}").Run("Store", "click Start", "show", "wait 2.9", "show", "wait 0.2", "show");
        Assert.Contains("\nLoadingPanel", play.shows[0]);
        Assert.StartsWith("Store", play.shows[1]);
        Assert.StartsWith("Menu", play.shows[2]);
        Assert.Contains("\nLevelsPanel", play.shows[2]);
    }

    [Fact]
    public void the_back_key_closes_the_reward_dialog_then_the_cash_panel_then_leaves()
    {
        // No data is seeded, and Buy on the second car opens NotEnoughCash on top of the reward
        // dialog. The first Escape closes the reward dialog, the second closes NotEnoughCash, and
        // the third leaves the store for Menu.
        var play = new Play().Run("Store", "wait 0.3", "click AddCash", "click Next", "click Buy",
            "key Escape", "show", "key Escape", "show", "key Escape", "wait 0.1", "show");
        Assert.DoesNotContain("RewardDialog", play.shows[0]);
        Assert.Contains("\nNotEnoughCash", play.shows[0]);
        Assert.StartsWith("Store", play.shows[1]);
        Assert.DoesNotContain("NotEnoughCash", play.shows[1]);
        Assert.StartsWith("Menu", play.shows[2]);
    }
}
