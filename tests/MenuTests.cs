/*
 * Runs the Menu scene, and the store's path into it, to check which panel opens for a given saved
 * state. It also covers the back key and quit dialog, settings for sound, music and quality, links
 * and sharing, and the level list. Each run reads the printed shows and, through saved and pref,
 * the files written at the end.
 */
using System.Linq;
using Xunit;

public class MenuTests
{
    const string seen = "{\"first\":1}";

    [Fact]
    public void the_menu_opens_on_the_panel_its_saved_state_asks_for()
    {
        // With no prefs at all, the menu opens on UnlockAllCars and not MenuPanel.
        var first = new Play().Run("Menu", "wait 0.2", "show");
        Assert.Contains("\nUnlockAllCars", first.shows[0]);
        Assert.DoesNotContain("MenuPanel", first.shows[0]);

        // With ShareWithFrnds at 1, the menu opens the share panel showing the stored share count,
        // and the run leaves the flag at 2.
        var share = new Play(prefs: "{\"first\":1,\"ShareWithFrnds\":1,\"SharedURL\":7}").Run("Menu", "wait 0.2", "show");
        Assert.Contains("TotalShare \"Total Share: 7\"", share.shows[0]);
        Assert.DoesNotContain("MenuPanel", share.shows[0]);
        Assert.Equal(2, share.pref("ShareWithFrnds"));

        // With LevelSelectionCounter at 2, the menu reached through Start opens LevelsPanel
        // together with UnlockAllLevels, and the counter is raised to 3.
        var levels = new Play(prefs: "{\"first\":1,\"LevelSelectionCounter\":2}").Run("Store", "click Start", "wait 3.2", "show");
        Assert.StartsWith("Menu", levels.shows[0]);
        Assert.Contains("\nLevelsPanel", levels.shows[0]);
        Assert.Contains("\nUnlockAllLevels", levels.shows[0]);
        Assert.Equal(3, levels.pref("LevelSelectionCounter"));
        Assert.DoesNotContain("Exception", levels.output);

        // With sound and music saved at 0, the ambience and camera audio stay stopped. qs 3 is
        // applied as quality level 3 and appears on the Quality dropdown in settings.
        var plain = new Play("{\"l1\":1,\"sou\":0,\"mus\":0,\"qs\":3}", seen).Run("Menu", "wait 1.1", "show", "click Settings", "wait 0.6", "show");
        Assert.Contains("\nMenuPanel", plain.shows[0]);
        Assert.Contains("Ambience audio stopped", plain.shows[0]);
        Assert.Contains("MainCamera audio stopped", plain.shows[0]);
        Assert.DoesNotContain("Exception", plain.output);
        Assert.Contains("quality level 3", plain.output);
        Assert.Contains("Quality value 3", plain.shows[1]);
        Assert.Contains("SoundOffMark", plain.shows[1]);
        Assert.DoesNotContain("SoundOnMark", plain.shows[1]);
        Assert.Contains("MusicOffMark", plain.shows[1]);
    }

    [Fact]
    public void the_back_key_opens_and_closes_the_quit_dialog_and_yes_quits()
    {
        // In order, these rounds check four things. Escape opens QuitDialog and Escape closes it.
        // Escape from settings returns to MenuPanel. Escape then No closes the dialog. Escape then
        // Yes prints quit, and the final show prints nothing, so only four shows exist.
        var play = new Play(prefs: seen).Run("Menu", "wait 1.1", "key Escape", "wait 1.3", "show",
            "wait 0.7", "key Escape", "wait 0.6", "show",
            "wait 1.3", "click Settings", "wait 0.6", "key Escape", "wait 0.6", "show",
            "key Escape", "wait 2", "click No", "wait 0.6", "show",
            "wait 1.4", "key Escape", "wait 2", "click Yes", "show");
        Assert.Contains("\nQuitDialog", play.shows[0]);
        Assert.DoesNotContain("MenuPanel", play.shows[0]);
        Assert.Contains("Unity Ads video shown", play.output);
        Assert.Contains("\nMenuPanel", play.shows[1]);
        Assert.DoesNotContain("QuitDialog", play.shows[1]);
        Assert.Contains("\nMenuPanel", play.shows[2]);
        Assert.DoesNotContain("SettingsPanel", play.shows[2]);
        Assert.Contains("\nMenuPanel", play.shows[3]);
        Assert.DoesNotContain("QuitDialog", play.shows[3]);
        Assert.Contains("\nquit\n", play.output);
        Assert.Equal(4, play.shows.Length);

        // From the LevelsPanel reached through the store's Start, Escape goes back to MenuPanel.
        var levels = new Play(prefs: seen).Run("Store", "click Start", "wait 3.2", "wait 1.1", "key Escape", "wait 0.6", "show");
        Assert.Contains("\nMenuPanel", levels.shows[0]);
        Assert.DoesNotContain("LevelsPanel", levels.shows[0]);
    }

    [Fact]
    public void settings_save_sound_music_and_quality_and_apply_them()
    {
        // SoundOff stops the ambience and menu car audio, and SoundOn starts them again. After
        // MusicOff the camera audio is stopped. Picking quality 2 takes effect at once. The saved
        // values are read after BackSettings.
        var play = new Play(prefs: seen).Run("Menu", "wait 1.1", "click Settings", "wait 0.6", "show",
            "click SoundOff", "show", "click SoundOn", "click MusicOff", "pick Quality 2", "show",
            "click BackSettings", "wait 0.6", "show");
        Assert.Contains("\nSettingsPanel", play.shows[0]);
        Assert.DoesNotContain("MenuPanel", play.shows[0]);
        Assert.Contains("SoundOffMark", play.shows[1]);
        Assert.Contains("Ambience audio stopped", play.shows[1]);
        Assert.Contains("MenuCar audio stopped", play.shows[1]);
        Assert.Contains("SoundOnMark", play.shows[2]);
        Assert.Contains("Ambience audio playing", play.shows[2]);
        Assert.Contains("MenuCar audio playing", play.shows[2]);
        Assert.Contains("MainCamera audio stopped", play.shows[2]);
        Assert.Contains("quality level 2", play.output);
        Assert.Contains("\nMenuPanel", play.shows[3]);
        Assert.DoesNotContain("SettingsPanel", play.shows[3]);
        Assert.Equal(1, play.saved("sou"));
        Assert.Equal(0, play.saved("mus"));
        Assert.Equal(2, play.saved("qs"));
    }

    [Fact]
    public void links_open_and_every_20th_share_with_friends_adds_a_fifth_of_the_cash()
    {
        // Starting from 18 shares, two clicks reach 20. The 20th share adds a fifth of the 500
        // cash (500 + 100 = 600), resets SharedURL to 0 and fills the bonus text. Both share
        // clicks open the share sheet with the same text, which differs from the Share button's
        // text.
        var play = new Play("{\"t_C\":500,\"l1\":1,\"sou\":1,\"mus\":1}", "{\"first\":1,\"ShareWithFrnds\":1,\"SharedURL\":18}")
            .Run("Menu", "wait 1.1", "click ShareWithFriends", "show", "click ShareWithFriends", "show",
                "click CloseShare", "click More", "click RateUs", "click Policy", "click Share", "show");
        Assert.Contains("TotalShare \"Total Share: 19\"", play.shows[0]);
        Assert.Contains("ShareScore \"\"", play.shows[0]);
        Assert.Contains("TotalShare \"Total Share: 20\"", play.shows[1]);
        Assert.Contains("ShareScore \"Total Score With 20% Bouns: 600\"", play.shows[1]);
        Assert.Equal(0, play.pref("SharedURL"));
        Assert.Equal(600, play.saved("t_C"));
        Assert.Equal(2, play.output.Split('\n').Count(l => l == "share sheet: Car Stunts https://play.google.com/store/apps/details?id=com.example.carstunts"));
        Assert.Contains("\nMenuPanel", play.shows[2]);
        Assert.DoesNotContain("ShareWithFriendsPanel", play.shows[2]);
        Assert.Contains("open URL https://play.google.com/store/apps/developer?id=Example+Studio", play.output);
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.carstunts", play.output);
        Assert.Contains("open URL https://policy.example/privacy", play.output);
        Assert.Contains("share sheet: US car Stunt https://play.google.com/store/apps/details?id=com.example.carstunts", play.output);
    }

    [Fact]
    public void play_opens_the_store()
    {
        var play = new Play(prefs: seen).Run("Menu", "wait 1.1", "click Play", "wait 0.1", "show");
        Assert.StartsWith("Store", play.shows[0]);
    }

    [Fact]
    public void level_select_shows_unlocked_levels_and_loads_only_those()
    {
        // With l1 and l2 unlocked, Lock1 is checked with its newline because Lock10 to Lock12
        // would also match. Clicking the locked Level3 changes nothing. Clicking Level2 shows
        // LoadingPanel, an interstitial and the Level2 event, and Level2 has loaded 0.1s later.
        var play = new Play("{\"l1\":1,\"l2\":1,\"sou\":1,\"mus\":1}", seen)
            .Run("Store", "click Start", "wait 3.2", "wait 0.2", "show", "click Level3", "wait 0.1", "show", "click Level2", "show", "wait 0.1", "show");
        Assert.DoesNotContain("Lock1\n", play.shows[0]);
        Assert.DoesNotContain("Lock2", play.shows[0]);
        Assert.Contains("Lock3", play.shows[0]);
        Assert.StartsWith("Menu", play.shows[1]);
        Assert.DoesNotContain("LoadingPanel", play.shows[1]);
        Assert.Contains("\nLoadingPanel", play.shows[2]);
        Assert.Contains("AdMob interstitial shown", play.output);
        Assert.Contains("analytics event Level2", play.output);
        Assert.StartsWith("Level2", play.shows[3]);
    }

    [Fact]
    public void with_sound_off_clicks_play_no_clip_and_audio_setting_saves_the_flipped_values()
    {
        // With sound and music saved at 0, the settings clicks play no click sound, and the SFX
        // and BackgroundSound prefs end at 1.
        var play = new Play("{\"l1\":1,\"sou\":0,\"mus\":0}", seen).Run("Menu", "wait 1.1", "click Settings", "click SFX", "click BackgroundSound");
        Assert.DoesNotContain("play click", play.output);
        Assert.Equal(1, play.pref("SFX"));
        Assert.Equal(1, play.pref("BackgroundSound"));
    }
}
