/*
 * Tests the scripts on the UnityEngine stub by building scenes through Scenes and then calling the
 * scripts' event methods, or Frame, GuiClick, Click and EndClips, as the engine would. Results are
 * read from what the stub records: object activity, PlayerPrefs, GUI.drawn, one-shot sounds,
 * clips, brake torques and console output. The stub keeps scenes, time, input, platform and
 * settings in static fields, so tests run one at a time, and each starts from cleared settings and
 * the desktop platform.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene through the example's scene methods, from clean saved settings.
/// </summary>
public class ScriptTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; Scenes.Load
    /// resets the other static state but not these two.
    /// </summary>
    public ScriptTests()
    {
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.WindowsPlayer;
    }

    static string[] WheelMaterials(GameObject car) =>
        Enumerable.Range(0, 4).Select(i => car.transform.GetChild(0).GetChild(i).renderer.material.name).ToArray();

    [Fact]
    public void AiCarBrakesAboveMinSpeedInTheZoneAndIsReleasedOnLeaving()
    {
        var race = Scenes.Race();
        var body = race.ai.transform.GetChild(0).collider;
        race.ai.currentSpeed = 55;
        race.sector.OnTriggerStay(body);
        // 55 exceeds the sector's minCarSpeed of 40, so both rear wheels get the maxBreakTorque of
        // 500.
        Assert.Equal((500f, 500f, true, true), (race.ai.wheelRL.brakeTorque, race.ai.wheelRR.brakeTorque, race.ai.inSector, race.ai.isBreaking));
        race.ai.currentSpeed = 38;
        race.sector.OnTriggerStay(body);
        // Below the minimum, the brakes and inSector drop, while isBreaking stays true until the
        // car leaves.
        Assert.Equal((0f, 0f, false, true), (race.ai.wheelRL.brakeTorque, race.ai.wheelRR.brakeTorque, race.ai.inSector, race.ai.isBreaking));
        race.ai.currentSpeed = 55;
        race.sector.OnTriggerStay(body);
        race.sector.OnTriggerExit(body);
        Assert.Equal((0f, 0f, false, false), (race.ai.wheelRL.brakeTorque, race.ai.wheelRR.brakeTorque, race.ai.inSector, race.ai.isBreaking));
        // A collider not tagged "AI" needs no AICarScript and is left alone.
        race.sector.OnTriggerStay(race.finish.collider);
    }

    [Fact]
    public void ClosingThePanelWithDeactivatteLetsPlayOpenItAgain()
    {
        var menu = Scenes.Menu();
        menu.play.OnMouseUp();
        Assert.True(menu.panel.active);
        // Hiding the panel by hand leaves Play_Script's opened flag set, so play cannot reopen it;
        // only the close button's click makes the next play click work.
        menu.panel.active = false;
        menu.play.OnMouseUp();
        Assert.False(menu.panel.active);
        menu.panel.active = true;
        menu.close.OnMouseUp();
        Assert.False(menu.panel.active);
        menu.play.OnMouseUp();
        Assert.True(menu.panel.active);
    }

    [Fact]
    public void BackKeyClosesThePanelsOnlyOnAndroidAndDeactivatte1LeavesPlayAlone()
    {
        var menu = Scenes.Menu();
        menu.play.OnMouseUp();
        Input.keyUp = KeyCode.Escape;
        // Escape is released in both frames; on the desktop it leaves both panels shown, and on
        // Android it hides both.
        Scenes.Frame(1, menu.close, menu.close1);
        Assert.True(menu.panel.active && menu.panel1.active);
        Application.platform = RuntimePlatform.Android;
        Scenes.Frame(2, menu.close, menu.close1);
        Assert.False(menu.panel.active || menu.panel1.active);
        Input.keyUp = KeyCode.None;
        menu.play.OnMouseUp();
        Assert.True(menu.panel.active);
        menu.panel1.active = true;
        menu.close1.OnMouseUp();
        Assert.False(menu.panel1.active);
        Assert.True(menu.panel.active);
    }

    [Fact]
    public void MusicFollowsItsSettingAtOnceForStageOneAndAfter585SecondsLater()
    {
        var menu = Scenes.Menu();
        Assert.False(menu.music.audio.isPlaying);
        PlayerPrefs.SetInt("Music", 1);
        menu.music.musiccc_on();
        // With Music still 1, music_off leaves the music playing; it stops only once Music is 0.
        menu.music.music_off();
        Assert.True(menu.music.audio.isPlaying);
        PlayerPrefs.SetInt("Music", 0);
        menu.music.music_off();
        Assert.False(menu.music.audio.isPlaying);
        PlayerPrefs.SetInt("Music", 1);
        Assert.True(Scenes.Menu().music.audio.isPlaying);
        var race = Scenes.Race();
        // A Frame with no scripts only moves time and resumes due coroutines, which places the
        // race music's start between 5.8 and 5.85 s.
        Scenes.Frame(5.8f);
        Assert.False(race.music.audio.isPlaying);
        Scenes.Frame(5.85f);
        Assert.True(race.music.audio.isPlaying);
    }

    [Fact]
    public void FlagClickRunsTheOutInCycleAndIgnoresClicksDuringIt()
    {
        var (buttons, flag) = Scenes.Flags(3, 4);
        var p_up = buttons[(int)click_statess.p_up];
        Assert.Equal(("flag3", "flag4"), (p_up.playerflages_guitexture.texture.name, p_up.oppontflages_guitexture.texture.name));
        Assert.Equal(new[] { "swipe" }, buttons.SelectMany(button => button.audio.playedOneShots).Select(clip => clip.name));
        Scenes.Click(p_up);
        Assert.Equal(5, PlayerPrefs.GetInt("playerteam"));
        Assert.Equal("flag5", flag.flag_guitexture.texture.name);
        // The choice is saved and the flag object updated at once, but the player's shown flag
        // changes only when player_out ends.
        Assert.Equal("flag3", p_up.playerflages_guitexture.texture.name);
        Scenes.Click(p_up);
        Assert.Equal(5, PlayerPrefs.GetInt("playerteam"));
        Scenes.EndClips(buttons);
        Assert.Equal("flag5", p_up.playerflages_guitexture.texture.name);
        Assert.Equal("player_in", p_up.playerflages_guitexture.animation.playing);
        Scenes.EndClips(buttons);
        Assert.Equal(click_statess_player.Default, p_up.state_player);
        Scenes.Click(p_up);
        Assert.Equal(6, PlayerPrefs.GetInt("playerteam"));
    }

    /// <summary>
    /// Each row gives the button, playerteam, oppentsteam and expected save. A step moves one flag
    /// and skips the other side's, wrapping within 0 to 9: p_up from 9 with the opponent on 0
    /// passes 0 and saves 1, and op_up from 8 with the player on 9 wraps to 0.
    /// </summary>
    [Theory]
    [InlineData(click_statess.p_up, 3, 4, 5)]
    [InlineData(click_statess.p_up, 9, 0, 1)]
    [InlineData(click_statess.p_up, 8, 9, 0)]
    [InlineData(click_statess.p_down, 5, 4, 3)]
    [InlineData(click_statess.p_down, 1, 0, 9)]
    [InlineData(click_statess.op_up, 9, 8, 0)]
    [InlineData(click_statess.op_down, 9, 0, 8)]
    public void FlagStepSkipsTheOtherSidesFlagAndWraps(click_statess button, int playerteam, int oppentsteam, int saved)
    {
        var (buttons, _) = Scenes.Flags(playerteam, oppentsteam);
        Scenes.Click(buttons[(int)button]);
        // p_up and p_down come before op_up in click_statess, so they are the player's buttons.
        Assert.Equal(saved, PlayerPrefs.GetInt(button < click_statess.op_up ? "playerteam" : "oppentsteam"));
    }

    [Fact]
    public void IsMobileOnlyOnIPhoneAndAndroid()
    {
        var button = Scenes.Flags(0, 1).buttons[0];
        Assert.False(button.IsMobile());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.True(button.IsMobile());
        Application.platform = RuntimePlatform.Android;
        Assert.True(button.IsMobile());
    }

    [Fact]
    public void GarageAppliesAndSavesTheClickedWheelAndClampsTheCars()
    {
        var garage = Scenes.Garage();
        Scenes.Frame(0, garage);
        Assert.All(WheelMaterials(garage.cars[0]), name => Assert.Equal("black", name));
        // The highlight is drawn last; it starts on the fourth drawn rect and, after the blue
        // click at (350, 100), sits on the second.
        Assert.Equal(GUI.drawn[3].rect, GUI.drawn.Last().rect);
        Scenes.GuiClick(350, 100, garage);
        Assert.All(WheelMaterials(garage.cars[0]), name => Assert.Equal("blue", name));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedWheel"));
        Assert.Equal(GUI.drawn[1].rect, GUI.drawn.Last().rect);
        for (int i = 0; i < 3; i++)
            Scenes.GuiClick(700, 260, garage);
        // Three clicks from car 0 stop at car 2, and three clicks back stop at car 0 rather than
        // wrapping.
        Assert.Equal(new[] { false, false, true }, garage.cars.Select(car => car.active));
        Assert.Equal(2, PlayerPrefs.GetInt("Car"));
        for (int i = 0; i < 3; i++)
            Scenes.GuiClick(100, 260, garage);
        Assert.Equal(new[] { true, false, false }, garage.cars.Select(car => car.active));
        // The default of -1 shows that 0 was saved, not merely left unset.
        Assert.Equal(0, PlayerPrefs.GetInt("Car", -1));
    }

    [Fact]
    public void LoadingHidesPlayerAndOponenet()
    {
        var race = Scenes.Race();
        Assert.False(race.loading.Player.active || race.loading.Oponenet.active);
    }

    [Fact]
    public void SetSelectedCarShowsTheSavedCarWithTheSavedWheels()
    {
        Assert.Equal(new[] { true, false, false }, Scenes.Race().selected.cars.Select(car => car.active));
        // Each Scenes.Race call reloads, so these two asserts look at separate scenes.
        Assert.All(WheelMaterials(Scenes.Race().selected.cars[0]), name => Assert.Equal("black", name));
        PlayerPrefs.SetInt("Car", 2);
        PlayerPrefs.SetInt("selectedWheel", 2);
        var cars = Scenes.Race().selected.cars;
        Assert.Equal(new[] { false, false, true }, cars.Select(car => car.active));
        Assert.All(WheelMaterials(cars[2]), name => Assert.Equal("yellow", name));
    }

    [Fact]
    public void CountDownShowsEachSignalInItsSecondAndGrows()
    {
        var countDown = Scenes.Race().countDown;
        // Select is lazy: the frames run, in order, only when Assert.Equal enumerates it.
        // SingleOrDefault fails if a frame draws twice and gives a null texture when the frame
        // draws nothing.
        var shown = new[] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f }.Select(time =>
        {
            Scenes.Frame(time, countDown);
            return GUI.drawn.SingleOrDefault().texture?.name;
        });
        Assert.Equal(new[] { null, "signal1", "signal2", "signal3", "signal4", null }, shown);
        Scenes.Frame(1.5f, countDown);
        Assert.Equal(new Rect(358, 238, 86, 67), GUI.drawn.Single().rect);
    }

    [Theory]
    [InlineData(1f, 0, null)]
    [InlineData(2f, 0, null)]
    [InlineData(5f, 0, null)]
    [InlineData(1.5f, 2, null)]
    [InlineData(3.5f, 2, "signal1")]
    [InlineData(6.5f, 2, "signal4")]
    public void CountDownStagesAreStrictAndShiftedByAnimationInReplay(float time, int animationInReplay, string signal)
    {
        var countDown = Scenes.Race().countDown;
        countDown.animationInReplay = animationInReplay;
        // With a replay of 0, the whole-second times 1, 2 and 5 draw nothing, so the stage bounds
        // are strict; a replay of 2 moves every stage 2 s later, so 3.5 s shows signal1.
        Scenes.Frame(time, countDown);
        Assert.Equal(signal, GUI.drawn.SingleOrDefault().texture?.name);
    }

    [Fact]
    public void FinishLineLogsLoseForTheAiAndWinForThePlayer()
    {
        var race = Scenes.Race();
        var playerCar = new GameObject("playercar") { tag = "Player" };
        var output = new StringWriter();
        var console = Console.Out;
        // Debug.Log in the stub writes to Console.Out, so redirecting it captures the finish
        // messages; it is restored before the assert.
        Console.SetOut(output);
        race.finish.OnTriggerEnter(race.ai.transform.GetChild(0).collider);
        race.finish.OnTriggerEnter(playerCar.AddComponent<Collider>());
        race.finish.OnTriggerEnter(new GameObject("untagged").AddComponent<Collider>());
        Console.SetOut(console);
        // The untagged collider adds no line; RemoveEmptyEntries drops the empty piece after the
        // last newline.
        Assert.Equal(new[] { "You Lose the Game", "You Win the Game" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }
}
