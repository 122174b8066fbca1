/*
 * Starts every listed scene and checks that the first show names it and that no exception or error
 * text is printed. It also times the Loading scene's bar and its move to the menu.
 */
using System.Linq;
using Xunit;

public class SceneTests
{
    [Fact]
    public void every_scene_of_the_build_list_starts_without_an_exception()
    {
        foreach (var scene in new[] { "Loading", "Menu", "Store" }.Concat(Enumerable.Range(1, 12).Select(n => "Level" + n)))
        {
            var play = new Play().Run(scene, "wait 0.5", "show");
            Assert.StartsWith(scene, play.shows[0]);
            Assert.DoesNotContain("Exception", play.output);
            Assert.DoesNotContain("Error", play.output);
        }
    }

    [Fact]
    public void the_loading_bar_fills_in_about_100_frames_then_the_menu_opens_with_the_banner_up()
    {
        // One second in, the bar reads 0.61, and by 1.7 seconds the Menu scene has replaced
        // Loading.
        var play = new Play().Run("Loading", "wait 1", "show", "wait 0.7", "show");
        Assert.Contains("LoadingBar value 0.61", play.shows[0]);
        Assert.Contains("Audience Network BANNER_HEIGHT_50 shown at (200, 0)", play.output);
        Assert.StartsWith("Menu", play.shows[1]);
    }
}
