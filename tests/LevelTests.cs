/*
 * Plays levels from a seeded start and checks the in-level loop: the intro before the HUD, the
 * finish and its rewards, the rate prompt, the countdown, pause, respawns, checkpoints, control
 * modes and scenery. Most runs seed only the first flag in prefs and wait 3 seconds into the level
 * before acting. The first test shows the HUD is absent at 2 seconds and present at 3.
 */
using Xunit;

public class LevelTests
{
    /// <summary>
    /// These are prefs with the first flag set. MenuTests shows that without this flag the menu
    /// opens on UnlockAllCars instead of its normal panel.
    /// </summary>
    const string seen = "{\"first\":1}";

    [Fact]
    public void the_car_chosen_in_the_store_starts_the_level_and_the_hud_comes_up_after_its_intro()
    {
        // Both cars are unlocked, and one Next in the store moves to the yellow car. Start then
        // passes through loading (3.2s) and the menu (1.1s) before Level1 is clicked.
        var play = new Play("{\"rC_U\":1,\"yC_U\":1,\"l1\":1,\"sou\":1,\"mus\":1}", seen).Run("Store",
            "wait 0.5", "click Next", "click Start", "wait 3.2", "wait 1.1", "click Level1", "wait 2", "show", "wait 1", "show");
        // The first show comes 2 seconds into the level. The chosen car sits at the spawn and the
        // HUD is still held back. One more second brings up the HUD, with the timer just under
        // five minutes.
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
        // This win is played with no data file. It unlocks l2 but not l3 and leaves the saved cash
        // at 5000. The HitEffect check shows that touching the finish spawns no hit effect.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Finish", "wait 1", "show");
        Assert.Contains("CompleteDialog", play.shows[0]);
        Assert.Contains("RateUs", play.shows[0]);
        Assert.DoesNotContain("HUD", play.shows[0]);
        Assert.Contains("time scale 0", play.shows[0]);
        Assert.Contains("analytics event levels_clear", play.output);
        Assert.Equal(1, play.saved("l2"));
        Assert.Equal(0, play.saved("l3"));
        Assert.Equal(5000, play.saved("t_C"));
        Assert.DoesNotContain("HitEffect", play.output);
    }

    [Fact]
    public void the_rate_prompt_comes_on_every_third_completion_and_shows_the_chosen_stars()
    {
        // Star3 fills exactly three stars and shows thanks, and Star5 fills all five. Across both
        // star clicks only one URL is opened.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Finish", "wait 1",
            "click Star3", "show", "click Star5", "show", "click CloseRate", "show");
        Assert.Contains("Filled3", play.shows[0]);
        Assert.DoesNotContain("Filled4", play.shows[0]);
        Assert.Contains("ThanksText", play.shows[0]);
        Assert.Contains("Filled5", play.shows[1]);
        Assert.Single(play.output.Split('\n'), line => line.StartsWith("open URL"));
        Assert.DoesNotContain("RateUs", play.shows[2]);
        // Closing the prompt stores GameCompleteInAppDialogbox as 1. The second run shows that,
        // with this value already at 1, the next completion comes without RateUs.
        Assert.Equal(1, play.pref("GameCompleteInAppDialogbox"));

        var second = new Play(prefs: "{\"first\":1,\"GameCompleteInAppDialogbox\":1}").Run("Level1", "wait 3", "touch RedCar Finish", "wait 1", "show");
        Assert.Contains("CompleteDialog", second.shows[0]);
        Assert.DoesNotContain("RateUs", second.shows[0]);
    }

    [Fact]
    public void the_countdown_runs_down_raises_the_pitch_at_forty_seconds_and_fails_the_level_at_zero()
    {
        // After the 3s intro, a further 265s leaves under 40 seconds on the clock, and the camera
        // audio is then at pitch 1.5. Another 40s runs past zero: FailedDialog appears and the
        // pitch is back to 1.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "show", "wait 265", "show", "wait 40", "show");
        Assert.Contains("timer_text \"04:59\"", play.shows[0]);
        Assert.Matches("timer_text \"00:[0-3][0-9]\"", play.shows[1]);
        Assert.Contains("MainCamera at (0.00, 6.00, -10.00) rot (26.57, 0.00, 0.00) audio playing volume 1 pitch 1.5", play.shows[1]);
        Assert.Contains("\nFailedDialog", play.shows[2]);
        Assert.Contains("pitch 1\n", play.shows[2]);
        Assert.Contains("analytics event levels_Faild", play.output);
        Assert.Contains("Unity Ads video shown", play.output);
    }

    [Fact]
    public void pause_stops_time_and_the_countdown_until_resumed_by_key_or_button()
    {
        // Pause is followed by 2 paused seconds, then Escape resumes and a second Escape pauses
        // again. The Resume button ends that second pause.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "click Pause", "wait 0.5", "show", "wait 2",
            "key Escape", "wait 0.1", "show", "key Escape", "wait 0.5", "show", "click Resume", "wait 0.1", "show");
        Assert.Contains("\nPauseDialog", play.shows[0]);
        Assert.DoesNotContain("HUD", play.shows[0]);
        Assert.StartsWith("Level1, time scale 0, volume 0", play.shows[0]);
        Assert.Contains("AdMob medium rectangle shown at (320, 32)", play.output);
        Assert.Contains("analytics event Pause_menu", play.output);
        Assert.StartsWith("Level1, time scale 1, volume 1", play.shows[1]);
        // The timer still reads 04:59 after the 2 paused seconds, so the countdown did not advance
        // while time scale was 0.
        Assert.Contains("timer_text \"04:59\"", play.shows[1]);
        Assert.Contains("\nPauseDialog", play.shows[2]);
        Assert.Contains("time scale 0", play.shows[2]);
        Assert.Contains("\nHUD", play.shows[3]);
        Assert.StartsWith("Level1, time scale 1, volume 1", play.shows[3]);
    }

    [Fact]
    public void next_after_a_win_opens_level_selection_and_restart_reloads_the_level()
    {
        // Next pressed before the complete screen's freeze still loads the menu.
        var next = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Finish", "wait 0.1", "click Next", "show", "wait 3.5", "show");
        Assert.Contains("\nLoadingPanel", next.shows[0]);
        Assert.StartsWith("Menu", next.shows[1]);
        Assert.Contains("\nLevelsPanel", next.shows[1]);

        var restart = new Play(prefs: seen).Run("Level1", "wait 3", "click Pause", "wait 0.5", "click Restart", "wait 0.1", "show");
        // Splitting on the scene line counts the loads. Two means Level1 was loaded once at start
        // and once more by Restart.
        Assert.Equal(2, restart.output.Split("scene Level1\n").Length - 1);
        Assert.StartsWith("Level1, time scale 1", restart.shows[0]);
        Assert.DoesNotContain("PauseDialog", restart.shows[0]);
    }

    [Fact]
    public void respawn_is_free_once_then_a_video_revive_and_a_fade_that_runs_out_fails_the_level()
    {
        // After each revive the back key pauses again.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "click Respawn", "show", "click FreeRespawn", "show",
            "wait 1", "key Escape", "wait 0.5", "show", "key Escape", "wait 0.1",
            "click Respawn", "show", "click WatchVideo", "show",
            "wait 1", "key Escape", "wait 0.5", "show", "key Escape", "wait 0.1", "click Respawn", "wait 6", "show");
        // The first Respawn offers only FreeRespawn, which restores the HUD. The second offers
        // only WatchVideo, which plays a rewarded video and restores the HUD. The third Respawn is
        // left alone for 6 seconds, after which FailedDialog is up.
        Assert.Contains("  FreeRespawn", play.shows[0]);
        Assert.DoesNotContain("WatchVideo", play.shows[0]);
        Assert.DoesNotContain("HUD", play.shows[0]);
        Assert.Contains("\nHUD", play.shows[1]);
        Assert.DoesNotContain("RespawnDialog", play.shows[1]);
        Assert.StartsWith("Level1, time scale 0", play.shows[2]);
        Assert.Contains("\nPauseDialog", play.shows[2]);
        Assert.Contains("  WatchVideo", play.shows[3]);
        Assert.DoesNotContain("FreeRespawn", play.shows[3]);
        Assert.Contains("Unity Ads video shown (rewardedVideo)", play.output);
        Assert.Contains("\nHUD", play.shows[4]);
        Assert.DoesNotContain("RespawnDialog", play.shows[4]);
        Assert.StartsWith("Level1, time scale 0", play.shows[5]);
        Assert.Contains("\nPauseDialog", play.shows[5]);
        Assert.Contains("\nFailedDialog", play.shows[6]);

        // Escape with the respawn dialog open goes to failure rather than back to play.
        var back = new Play(prefs: seen).Run("Level1", "wait 3", "click Respawn", "key Escape", "wait 0.5", "show");
        Assert.Contains("\nFailedDialog", back.shows[0]);
        Assert.DoesNotContain("RespawnDialog", back.shows[0]);
    }

    [Fact]
    public void a_passed_checkpoint_becomes_the_respawn_point_and_the_camera_follows()
    {
        // Touching the checkpoint with CarCollider moves the respawn point to z 200. Three seconds
        // after the free respawn, the camera sits 10 units behind at z 190, at a height of 5 or 6.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch CarCollider Checkpoint", "click Respawn", "click FreeRespawn", "wait 3", "show");
        Assert.Contains("\nRedCar at (0.00, 1.00, 200.00)", play.shows[0]);
        Assert.Matches(@"MainCamera at \(0\.00, [56]\.\d\d, 190\.00\)", play.shows[0]);
    }

    [Fact]
    public void switch_control_cycles_touch_tilt_and_wheel_and_switch_camera_moves_on()
    {
        // Three clicks cycle the mode from touch to tilt, then wheel, then back to touch.
        // SteerButtons appears only in touch mode.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "click SwitchControl", "show", "click SwitchControl", "show",
            "click SwitchControl", "show", "click SwitchCamera");
        Assert.Contains("SwitchControl [button] sprite tilt", play.shows[0]);
        Assert.DoesNotContain("SteerButtons", play.shows[0]);
        Assert.Contains("SwitchControl [button] sprite wheel", play.shows[1]);
        Assert.Contains("SwitchControl [button] sprite touch", play.shows[2]);
        Assert.Contains("SteerButtons", play.shows[2]);
        Assert.Contains("camera view 1", play.output);
    }

    [Fact]
    public void the_scenery_reacts_to_the_car_and_to_time()
    {
        // The prefs also set carspeed to 20. After the two touches and Boost, upcoming scenery has
        // replaced the passed scenery, a hit effect and a ball are spawned, and the boost element
        // is scaled just above 1. After 3.5s and BoostOff, the spawned objects are gone, the sound
        // volume is 0, and the windmill has turned from 270 to 225 degrees.
        var play = new Play(prefs: "{\"first\":1,\"carspeed\":20}").Run("Level1", "wait 3", "touch RedCar Activator",
            "touch RedCar Platform2", "click Boost", "show", "wait 3.5", "click BoostOff", "show");
        Assert.Contains("\nUpcomingScenery", play.shows[0]);
        Assert.DoesNotContain("PassedScenery", play.shows[0]);
        Assert.Contains("\nHitEffect(Clone)", play.shows[0]);
        Assert.Contains("BoostParticles", play.shows[0]);
        Assert.Contains("PlaySound audio playing volume 1", play.shows[0]);
        Assert.Matches(@"  Boost scale \(1\.0[1-9]", play.shows[0]);
        Assert.Matches(@"Ball\(Clone\) at \(-?\d\.\d\d, 1\d\.", play.shows[0]);
        Assert.Contains("Windmill rot (0.00, 270.00, 0.00)", play.shows[0]);
        Assert.DoesNotContain("HitEffect", play.shows[1]);
        Assert.DoesNotContain("Ball(Clone)", play.shows[1]);
        Assert.DoesNotContain("BoostParticles", play.shows[1]);
        Assert.Contains("PlaySound audio playing volume 0", play.shows[1]);
        Assert.Contains("Windmill rot (0.00, 225.00, 0.00)", play.shows[1]);
    }

    [Fact]
    public void a_fallen_platform_is_back_after_a_respawn()
    {
        // Touching Platform1 drops it below height zero within a second. A free respawn puts it
        // back at z 300.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Platform1", "wait 1", "show",
            "click Respawn", "click FreeRespawn", "show");
        Assert.Matches(@"Platform1 at \(0\.00, -\d", play.shows[0]);
        Assert.Contains("Platform1 at (0.00, 0.00, 300.00)", play.shows[1]);
    }

    [Fact]
    public void menu_after_a_win_opens_level_selection_without_an_exception()
    {
        // Without ShareWithFrnds, Menu after a win lands on LevelsPanel, with level 2 already
        // unlocked so Lock2 is absent.
        var play = new Play(prefs: seen).Run("Level1", "wait 3", "touch RedCar Finish", "wait 1", "click Menu", "wait 3.5", "show");
        Assert.StartsWith("Menu", play.shows[0]);
        Assert.Contains("LevelsPanel", play.shows[0]);
        Assert.DoesNotContain("Lock2", play.shows[0]);
        Assert.DoesNotContain("Exception", play.output);

        // Level12 names no next level.
        var last = new Play("{\"l12\":1}", seen).Run("Level12", "wait 2.6", "touch RedCar Finish", "wait 0.5", "click Menu", "wait 3.5", "show");
        Assert.Contains("\nLevelsPanel", last.shows[0]);
        Assert.DoesNotContain("Exception", last.output);

        // The share panel opens instead of the levels, so the next level's button is not active;
        // Menu is pressed before the complete screen's freeze.
        var share = new Play(prefs: "{\"first\":1,\"ShareWithFrnds\":1}").Run("Level1", "wait 3", "touch RedCar Finish", "wait 0.1", "click Menu", "wait 3.5", "show");
        Assert.StartsWith("Menu", share.shows[0]);
        Assert.Contains("\nShareWithFriendsPanel", share.shows[0]);
        Assert.DoesNotContain("Exception", share.output);
    }
}
