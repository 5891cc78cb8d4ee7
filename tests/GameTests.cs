/*
 * Drives the example scene through Game.Do with the same command lines the console takes, then
 * checks component fields, saved prefs and which objects are active. The tests cover browsing and
 * buying bikes and riders with their coins and mission flags, the sound toggles, the settings
 * panels, the timer, the speed needle, the scrolling strip, the banner easing and the Sound object
 * that outlives a reload. Expected numbers come from the prices in Game.Build and from Game.Frame,
 * 1/60 s per frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Engine state is static, so each test starts a fresh game on the example's scene with nothing saved,
// and the tests of this one class run one at a time.
public class GameTests
{
    /// <summary>
    /// Quit is used rather than a reload because LoadScene would keep the DontDestroyOnLoad Sound
    /// object from the last test; DeleteAll then empties the saved coins, locks and flags before
    /// Load builds and starts the scene.
    /// </summary>
    public GameTests()
    {
        Host.Quit();
        PlayerPrefs.DeleteAll();
        Game.Load();
    }

    /// <summary>
    /// Feeds lines to Game.Do as the console would but prints nothing; any exception from a line
    /// fails the test.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Game.Do(line);
    }
    /// <summary>
    /// Looked up on each use, so after a "reload" it yields the new scene's component, not the
    /// destroyed one.
    /// </summary>
    static RidersBike Garage => Game.Find<RidersBike>("Garage");
    /// <summary>
    /// The first Text found under the button is the label child MakeLock added.
    /// </summary>
    static string Label(Button button) => button.GetComponentInChildren<Text>().text;

    [Fact]
    public void BrowsingBikesShowsOneAtATimeClampsAndLabelsOwnership()
    {
        RidersBike rb = Garage;
        // Prev at bike 0 stays at 0; the owned first bike reads "Next" with its lock transparent.
        Run("Garage Prev");
        Assert.Equal(0, rb.cb);
        Assert.Equal("Next", Label(rb.NextButton));
        Assert.Equal(0, rb.Lock.color.a);
        // Bike 1 costs 500 and is not owned, so it shows "Unlock" and an opaque lock.
        Run("Garage Next");
        Assert.True(rb.Bikes[1].activeSelf);
        Assert.False(rb.Bikes[0].activeSelf);
        Assert.Equal("Unlock", Label(rb.NextButton));
        Assert.Equal(1, rb.Lock.color.a);
        // From bike 1 three steps reach 4; the fourth Next is clamped and stays at the last bike.
        Run("Garage Next", "Garage Next", "Garage Next", "Garage Next");
        Assert.Equal(4, rb.cb);
        Assert.True(rb.Bikes[4].activeSelf);
    }

    [Fact]
    public void BuyingBikesSpendsCoinsCompletesMissionsAndOwnedBikeGoesToRiders()
    {
        PlayerPrefs.SetInt("Coins", 5500);
        RidersBike rb = Garage;
        MissionsUI missions = Game.Find<MissionsUI>("Garage");
        // Three Nexts reach bike 3, price 2000; SelectRider on an unowned bike buys it: 5500 -
        // 2000 = 3500.
        Run("Garage Next", "Garage Next", "Garage Next", "Garage SelectRider");
        Assert.True(rb.BLocks[3]);
        Assert.True(PlayerPrefx.GetBool("Block3"));
        Assert.Equal(3500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("3500", Game.Find<Text>("CoinsText").text);
        Assert.Equal("Next", Label(rb.NextButton));
        // Buying bike 3 marks mission 3 done; mission 8 waits for the next purchase.
        Assert.True(missions.Done[3].activeSelf);
        Assert.False(missions.Done[8].activeSelf);
        // Bike 4 costs 3000: 3500 - 3000 = 500, and mission 8 is marked.
        Run("Garage Next", "Garage SelectRider");
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.True(missions.Done[8].activeSelf);
        // SelectRider on a now owned bike switches to the rider screen and shows that bike's final
        // model.
        Run("Garage SelectRider");
        Assert.True(rb.RiderUI.activeSelf);
        Assert.False(rb.BikesUI.activeSelf);
        Assert.True(rb.BikesFinal[4].activeSelf);
    }

    [Fact]
    public void RidersAreBrowsedAndBoughtThenBackToBikes()
    {
        PlayerPrefs.SetInt("Coins", 300);
        RidersBike rb = Garage;
        // Bike 0 is owned, so SelectRider opens riders; rider 1 costs 300 and is not owned yet.
        Run("Garage SelectRider", "Garage Next");
        Assert.True(rb.Riders[1].activeSelf);
        Assert.False(rb.Riders[0].activeSelf);
        Assert.Equal("Unlock", Label(rb.NextButton2));
        Assert.Equal(1, rb.Lock2.color.a);
        // SelectMission on an unowned rider buys it, spending all 300 coins.
        Run("Garage SelectMission");
        Assert.True(rb.RLocks[1]);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("Next", Label(rb.NextButton2));
        // A sixth rider with no price and no saved lock is added, active from GameObject's
        // constructor; Start is sent again after the array grows, and browsing then reaches it
        // labelled "Unlock".
        Array.Resize(ref rb.Riders, 6);
        rb.Riders[5] = new GameObject("Rider5");
        Run("Garage Start", "Garage Next", "Garage Next", "Garage Next", "Garage Next");
        Assert.True(rb.Riders[5].activeSelf);
        Assert.Equal("Unlock", Label(rb.NextButton2));
        // BackToBikes restores the bike screen and hides the final model of bike 0.
        Run("Garage BackToBikes");
        Assert.True(rb.BikesUI.activeSelf);
        Assert.False(rb.RiderUI.activeSelf);
        Assert.False(rb.BikesFinal[0].activeSelf);
    }

    [Fact]
    public void OwnedRiderOpensMissionsMarkedFromSavedFlags()
    {
        // The flag is saved after the constructor's Load, so "reload" reruns MissionsUI.Start to
        // read it; bike 0 and rider 0 are owned, so the two selections go straight to the missions
        // screen.
        PlayerPrefx.SetBool("M5", true);
        Run("reload", "Garage SelectRider", "Garage SelectMission");
        MissionsUI missions = Game.Find<MissionsUI>("Garage");
        Assert.True(missions.MissionUI.activeSelf);
        Assert.False(Garage.RiderUI.activeSelf);
        Assert.True(missions.Done[5].activeSelf);
        Assert.False(missions.Done[4].activeSelf);
    }

    [Fact]
    public void PurchasesAreReadBackAfterReload()
    {
        PlayerPrefs.SetInt("Coins", 800);
        // 800 buys bike 1 (500) leaving 300, then rider 1 (300) leaving 0; the reload builds a new
        // RidersBike that must read both purchases back.
        Run("Garage Next", "Garage SelectRider", "Garage BackToBikes", "Garage Prev", "Garage SelectRider", "Garage Next", "Garage SelectMission", "reload");
        RidersBike rb = Garage;
        Assert.True(rb.BLocks[1]);
        Assert.True(rb.RLocks[1]);
        Assert.False(rb.BLocks[2]);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        // After the reload, bike 1 is recognised as owned and labelled "Next".
        Run("Garage Next");
        Assert.Equal("Next", Label(rb.NextButton));
    }

    [Fact]
    public void SoundTogglesSaveAndRecolourAndVolumeHalvesAndDoubles()
    {
        SoundControl sound = Game.Find<SoundControl>("Sound");
        // With nothing saved, sound starts on: music playing, both buttons white.
        Assert.True(sound.Music.isPlaying);
        Assert.Equal(Color.white, sound.fxButton.image.color);
        Assert.Equal(Color.white, sound.mcsButton.image.color);
        // Each toggle turns its button red and saves its flag as false; ToggleMusci also stops the
        // music.
        Run("Sound ToggleFX", "Sound ToggleMusci");
        Assert.Equal(Color.red, sound.fxButton.image.color);
        Assert.Equal(Color.red, sound.mcsButton.image.color);
        Assert.False(sound.Music.isPlaying);
        Assert.False(PlayerPrefx.GetBool("MFX"));
        Assert.False(PlayerPrefx.GetBool("MCS"));
        // Toggling music back plays it and whitens its button; setHalfVol takes the volume from 1
        // to 0.5 and setFulVol brings it back to 1.
        Run("Sound ToggleMusci", "Sound setHalfVol");
        Assert.True(sound.Music.isPlaying);
        Assert.Equal(Color.white, sound.mcsButton.image.color);
        Assert.Equal(0.5f, sound.Music.volume);
        Run("Sound setFulVol");
        Assert.Equal(1, sound.Music.volume);
    }

    [Fact]
    public void SettingsPanelIsFrozenUntilShownThenHides()
    {
        SettingPanelControll settings = Game.Find<SettingPanelControll>("Settings");
        // Both panels are frozen at speed 0 after Start.
        Assert.Equal(0, settings.panel1.speed);
        Assert.Equal(0, settings.panel2.speed);
        // The first ShowPanel plays ShowPanel on panel2 and sets both speeds to 2; the second
        // plays HidePanel on panel1.
        Run("Settings ShowPanel");
        Assert.Equal("ShowPanel", settings.panel2.state);
        Assert.Equal(2, settings.panel1.speed);
        Assert.Equal(2, settings.panel2.speed);
        Run("Settings ShowPanel");
        Assert.Equal("HidePanel", settings.panel1.state);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsWhileRunningAndStops()
    {
        TimeCalculator timer = Game.Find<TimeCalculator>("Timer");
        // 100 frames of 1/60 s are about 1.67 s, shown as "00:2".
        Run("Timer StartTimer", "frames 100");
        Assert.Equal("00:2", timer.MText.text);
        // After StopTimer, 60 more frames leave the text unchanged.
        Run("Timer StopTimer", "frames 60");
        Assert.Equal("00:2", timer.MText.text);
        Assert.False(timer.IsStart());
    }

    [Fact]
    public void NeedleFollowsSquaredSpeedUntilStopped()
    {
        SpeedMeter meter = Game.Find<SpeedMeter>("SpeedMeter");
        // Velocity (3, 4) has squared speed 9 + 16 = 25; one frame after PlayerInit the needle is
        // at x -235, and one frame after StopSpeedMeter it is at -250.
        Run("SpeedMeter PlayerInit", "velocity 3 4", "frames 1");
        Assert.Equal(-235, meter.Needle.transform.localPosition.x);
        Run("SpeedMeter StopSpeedMeter", "frames 1");
        Assert.Equal(-250, meter.Needle.transform.localPosition.x);
    }

    [Fact]
    public void BackgroundMovesSpeedTimesDeltaTimeAFrame()
    {
        Transform strip = Game.Find<Transform>("Background");
        float x = strip.position.x;
        Run("frames 30");
        // Speed -2 over 30 frames of 1/60 s moves the strip 2 × 30 / 60 = 1 unit left, compared to
        // 3 decimals.
        Assert.Equal(x - 2 * 30 * Game.Frame, strip.position.x, 3);
    }

    [Fact]
    public void BannerEasesTowardTo()
    {
        UIAnimation banner = Game.Find<UIAnimation>("MissionBanner");
        Run("MissionBanner ShowMission", "frames 60");
        // Each frame closes 3 × 1/60 = 0.05 of the gap to To (0): after 60 frames y is 200 ×
        // 0.95^60 ≈ 9.2.
        Assert.Equal(200 * MathF.Pow(1 - 3 * Game.Frame, 60), banner.Obj.transform.position.y, 2);
    }

    [Fact]
    public void SoundObjectSurvivesReloadAndItsNewCopyGoes()
    {
        GameObject sound = GameObject.Find("Sound");
        Run("reload");
        // The reload's new Sound copy is gone, leaving the original kept one, still playing.
        Assert.Single(Host.Objects, o => o.name == "Sound");
        Assert.Same(sound, GameObject.Find("Sound"));
        Assert.True(sound.GetComponent<SoundControl>().Music.isPlaying);
    }

    [Fact]
    public void TooFewCoinsBuyNoBikeAndNoRider()
    {
        PlayerPrefs.SetInt("Coins", 100);
        RidersBike rb = Garage;
        // 100 coins are short of bike 1's 500: nothing is spent, the bike stays locked and the
        // screen stays on bikes.
        Run("Garage Next", "Garage SelectRider");
        Assert.False(rb.BLocks[1]);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("Unlock", Label(rb.NextButton));
        Assert.Equal(1, rb.Lock.color.a);
        Assert.True(rb.BikesUI.activeSelf);
        // Back to owned bike 0, on to riders, then rider 1 at 300 is also out of reach; the rider
        // screen stays.
        Run("Garage Prev", "Garage SelectRider", "Garage Next", "Garage SelectMission");
        Assert.False(rb.RLocks[1]);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("Unlock", Label(rb.NextButton2));
        Assert.True(rb.RiderUI.activeSelf);
    }

    [Fact]
    public void StartWithSoundSavedOffShowsRedAndStaysSilent()
    {
        // Flags are saved off before a full Quit and Load, so the rebuilt Sound object reads them
        // at start.
        PlayerPrefx.SetBool("MFX", false);
        PlayerPrefx.SetBool("MCS", false);
        Host.Quit();
        Game.Load();
        SoundControl sound = Game.Find<SoundControl>("Sound");
        Assert.Equal(Color.red, sound.fxButton.image.color);
        Assert.Equal(Color.red, sound.mcsButton.image.color);
        Assert.False(sound.Music.isPlaying);
    }

    [Fact]
    public void TimerShowsTheMinuteAndResetsToZero()
    {
        TimeCalculator timer = Game.Find<TimeCalculator>("Timer");
        // 3600 frames are 60 s, so the text begins with minute "01:".
        Run("Timer StartTimer", "frames 3600");
        Assert.StartsWith("01:", timer.MText.text);
        // ResetTimer stops the timer and zeroes minutes and total; the 10 frames after it count
        // nothing.
        Run("Timer ResetTimer", "frames 10");
        Assert.False(timer.IsStart());
        Assert.Equal(0, timer.GetMinuts());
        Assert.Equal(0, timer.TotalTime());
        // Started again, the timer counts from zero and reaches "01:" after another 3600 frames.
        Run("Timer StartTimer", "frames 3600");
        Assert.StartsWith("01:", timer.MText.text);
    }

    [Fact]
    public void NeedleStaysBeforePlayerInit()
    {
        // Velocity without PlayerInit leaves the needle at its built x of 0 over five frames.
        Run("velocity 3 4", "frames 5");
        Assert.Equal(0, Game.Find<SpeedMeter>("SpeedMeter").Needle.transform.localPosition.x);
    }

    [Fact]
    public void StripWrapsBothWaysAndStaysWhenNotScrolling()
    {
        Scrolling strip = Game.Find<Scrolling>("Background");
        // One frame at speed -2 moves -2/60 ≈ -0.033 from -15.89; the strip wraps to exactly 16.
        strip.transform.position = new Vector3(-15.89f, 0, 0);
        Run("frames 1");
        Assert.Equal(16, strip.transform.position.x);
        strip.Speed = 2;
        // Mirrored: speed 2 from 15.89 wraps to -16.
        strip.transform.position = new Vector3(15.89f, 0, 0);
        Run("frames 1");
        Assert.Equal(-16, strip.transform.position.x);
        // With IsScroll off, a frame leaves the strip where it is.
        strip.IsScroll = false;
        Run("frames 1");
        Assert.Equal(-16, strip.transform.position.x);
    }

    [Fact]
    public void BannerEasesBackTowardFromAfterStandTime()
    {
        UIAnimation banner = Game.Find<UIAnimation>("MissionBanner");
        // After 200 frames the banner has turned back: the next frame closes 0.05 of the gap from
        // y to From (200).
        Run("MissionBanner ShowMission", "frames 200");
        float y = banner.Obj.transform.position.y;
        Run("frames 1");
        Assert.Equal(y + (200 - y) * 3 * Game.Frame, banner.Obj.transform.position.y, 3);
    }
}
