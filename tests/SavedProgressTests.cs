/*
 * Checks that the data file's values come back in the store and are written again. It also checks
 * that the Menu reached from the store holds a single data_utility object, and that an unreadable
 * file falls back to defaults held in memory and then saved.
 */
using Xunit;

public class SavedProgressTests
{
    [Fact]
    public void saved_values_come_back_and_one_copy_lasts_across_scenes()
    {
        var play = new Play("{\"rC_U\":1,\"yC_U\":1,\"t_C\":1234,\"l1\":1,\"l2\":1,\"sou\":1,\"mus\":1,\"qs\":2}")
            .Run("Store", "wait 0.5", "show", "click Back", "wait 0.1", "show");
        Assert.Contains("Cash \"1234\"", play.shows[0]);
        Assert.StartsWith("Menu", play.shows[1]);
        // Exactly one data_utility line after moving from Store to Menu means the copy carried
        // across scenes was not duplicated.
        Assert.Single(play.shows[1].Split('\n'), line => line == "data_utility");
        Assert.Equal(1234, play.saved("t_C"));
        Assert.Equal(1, play.saved("yC_U"));
        Assert.Equal(2, play.saved("qs"));
    }

    [Fact]
    public void an_unreadable_file_keeps_the_values_in_memory()
    {
        var play = new Play("not json").Run("Store", "wait 0.5", "show");
        Assert.Contains("file not readable", play.output);
        Assert.Contains("Cash \"0\"", play.shows[0]);
        Assert.Equal(1, play.saved("l1"));
        Assert.Equal(0, play.saved("l2"));
        Assert.Equal(1, play.saved("sou"));
    }
}
