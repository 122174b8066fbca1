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
}
