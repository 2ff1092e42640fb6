/*
 * Plays levels through the gameplay scene and checks what a round shows and records. This covers
 * level objects and the start position, the timer, pause and navigation, the complete and fail
 * sequences with their timings, checkpoints, the guard's alarm, doors, fades and the sensor.
 * Printed counts everything output since the constructor, so the interstitial printed while the
 * level loads is already included. That is why pause, completion and failure each expect two.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void GamePlayShowsTheChosenLevelWithTheVehiclesAtItsStartAndTheOwnedOutfits()
    {
        // The pref and the material are set before Play, so the level reads them when it loads.
        // The orange lock starts hidden, and the top from tops[3] is kept.
        PlayerPrefs.SetInt("orange", 1);
        Scenes.materials[0].mainTexture = Scenes.tops[3];
        Play(3);
        Assert.True(Shown("Level3") && !Shown("Level1"));
        Assert.Equal(Position("Level3Start"), Position("Vehicles"));
        Assert.True(!Shown("orangeLock") && Obj("blackLock").activeSelf && Obj("whiteLock").activeSelf);
        Assert.Same(Scenes.tops[3], Scenes.materials[0].mainTexture);

        // Once the pref is cleared, the restart shows the lock again and resets both textures to
        // index 0.
        PlayerPrefs.SetInt("orange", 0);
        Do("click gamePlayScript.RestartButtonClicked");
        Assert.True(Obj("orangeLock").activeSelf);
        Assert.Same(Scenes.tops[0], Scenes.materials[0].mainTexture);
        Assert.Same(Scenes.bottoms[0], Scenes.materials[1].mainTexture);
    }

    [Fact]
    public void TheTimerCountsDownAndFailsTheLevelOnceWhenItRunsOut()
    {
        Play(1);
        Do("wait 1.5");
        Assert.Equal("166 : 38", TextOf("TimeText"));
        // With a time scale of 1000, the eleven-second wait runs the clock out. A Printed count of
        // exactly 1 checks that the failure is reported once.
        Time.timeScale = 1000;
        Do("wait 11");
        Assert.True(Shown("GameFailDialouge"));
        Assert.Equal(1, Printed("Fail"));
    }

    [Fact]
    public void ObjectivePauseResumeHomeAndRestart()
    {
        Play(1);
        Assert.True(Shown("ObjectiveDialougeBox") && !Shown("PauseButton"));
        Do("click gamePlayScript.OKObjectiveDialouge");
        Assert.True(!Shown("ObjectiveDialougeBox") && Shown("PauseButton"));

        Do("click gamePlayScript.PauseButtonClicked");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseDialougeBox") && !Shown("PauseButton"));
        Assert.Equal(1, Printed("Banner shown"));
        Assert.Equal(2, Printed("Interstitial shown"));
        Do("click gamePlayScript.ResumeButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.True(!Shown("PauseDialougeBox") && Shown("PauseButton"));

        var game = Obj("GameManager");
        Do("click gamePlayScript.RestartButtonClicked");
        // Restart reloads scene 1, so GameManager becomes a new object; Home loads scene 0.
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotSame(game, Obj("GameManager"));
        Do("click gamePlayScript.HomeButtonClicked");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CompletingShowsTheSequencePaysAndUnlocksThenNextLoadsTheNextLevel()
    {
        Play(1);
        // The complete sequence runs in steps: CompleteImage for 0.7 s, then pleaseWait, an
        // interstitial by 1.2 s, and the dialog by 1.7 s with time stopped.
        Do("click gamePlayScript.CompleteImage");
        Assert.True(Shown("CompleteImage") && !Shown("miniMap"));
        Do("wait 0.7");
        Assert.True(Shown("pleaseWait") && !Shown("CompleteImage"));
        Do("wait 0.5");
        Assert.Equal(2, Printed("Interstitial shown"));
        Do("wait 0.5");
        Assert.True(Shown("GameCompleteDialouge"));
        Assert.Equal(0, Time.timeScale);
        // Starting from cleared prefs, finishing level 1 pays 1000 cash and raises totalLevels to
        // 2.
        Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));

        Do("click gamePlayScript.NextButtonClicked");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Shown("Level2") && !Shown("Level1"));
        Assert.Equal(Position("Level2Start"), Position("Vehicles"));
    }

    [Fact]
    public void FailingShowsTheImagePleaseWaitAnAdAndTheDialog()
    {
        Play(1);
        Do("click gamePlayScript.FailedImage");
        Assert.True(Shown("FailImage") && !Shown("miniMap"));
        Do("wait 0.7");
        Assert.True(Shown("pleaseWait") && !Shown("FailImage"));
        Do("wait 0.5");
        Assert.Equal(2, Printed("Interstitial shown"));
        Do("wait 0.5");
        Assert.True(Shown("GameFailDialouge"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheCompleteZoneAndTheFailZone()
    {
        Play(1);
        Do("enter Player CompleteZone");
        Assert.True(Shown("CompleteImage"));
        // After the restart, leaving and re-entering the fail zone must not start a second fail
        // sequence, and the complete zone must not override the failure. The total of two
        // interstitials confirms this.
        Do("click gamePlayScript.RestartButtonClicked", "enter Player FailZone");
        Assert.True(Shown("FailImage"));
        Do("exit Player FailZone", "enter Player FailZone", "enter Player CompleteZone");
        Assert.False(Shown("CompleteImage"));
        Do("wait 2");
        Assert.True(Shown("GameFailDialouge"));
        Assert.Equal(2, Printed("Interstitial shown"));
    }

    [Fact]
    public void EachCheckpointOpensTheNextAndTheLastCompletes()
    {
        Play(1);
        var pointer = Obj("Pointer").GetComponent<SmoothLookAt>();
        // The pointer aims at each open route point in turn. Reaching routeEnd clears its target
        // and completes the level.
        Assert.Same(Obj("routePoint1").transform, pointer.target);
        Do("enter Player routePoint1");
        Assert.True(!Shown("routePoint1") && Shown("routePoint2"));
        Assert.Same(Obj("routePoint2").transform, pointer.target);
        Do("enter Player routePoint2", "enter Player routePoint3");
        Assert.True(Shown("routeEnd"));
        Assert.Same(Obj("routeEnd").transform, pointer.target);
        Do("enter Player routeEnd");
        Assert.Null(pointer.target);
        Assert.True(Shown("CompleteImage"));
    }

    [Fact]
    public void TheGuardWalksThenWarnsThenChasesAndFailsTheLevelOnceOnContact()
    {
        Play(1);
        var alarm = Obj("alarmingImage").GetComponent<UnityEngine.UI.Image>();
        Assert.Equal(Color.green, alarm.color);
        Assert.Equal(true, Param("Guard", "walk"));
        // The alarm starts green with the guard walking; moving the guard to x = 12 turns it
        // yellow.
        Do("move Guard 12 0 0");
        Assert.Equal(Color.yellow, alarm.color);
        // The player is at (0,0,1) and the guard at (6,0,1), 6 units apart. At that distance the
        // guard turns the alarm red, runs, leaves its spline path and sends its NavMeshAgent to
        // the player.
        Do("move Player 0 0 1", "move Guard 6 0 1");
        Assert.Equal(Color.red, alarm.color);
        Assert.Equal(true, Param("Guard", "run"));
        Assert.False(Obj("Guard").GetComponent<SWS.splineMove>().enabled);
        Assert.Equal(Position("Player"), Obj("Guard").GetComponent<NavMeshAgent>().destination);
        // At 1 unit apart, half a second later the guard idles and the level fails, with "isFail
        // True" printed exactly once.
        Do("move Guard 1 0 1", "wait 0.5");
        Assert.Equal(true, Param("Guard", "idle"));
        Assert.True(Shown("FailImage"));
        Assert.Equal(1, Printed("isFail True"));
    }

    [Fact]
    public void DoorsOpenOnThePlayersEntryAndCloseOnExit()
    {
        Play(1);
        string[] zones = { "DoorZone", "DoubleDoorZone", "GateZone" }, doors = { "Door", "DoubleDoorLeft", "DoubleDoorRight", "Gate1", "Gate2" };
        foreach (var zone in zones) Do("enter Player " + zone);
        // Param yields null for a parameter the animator lacks, so the is-patterns fail instead of
        // throwing. The door's name becomes the failure message.
        foreach (var door in doors) Assert.True(Param(door, "doorOpen") is true && Param(door, "doorClose") is false, door);
        foreach (var zone in zones) Do("exit Player " + zone);
        foreach (var door in doors) Assert.True(Param(door, "doorOpen") is false && Param(door, "doorClose") is true, door);
    }

    [Fact]
    public void KeysFadeAndAFadeOutComesBackInAfterOneSecond()
    {
        Play(1);
        Do("key F");
        // The F key fades out and the G key fades in, and each animator value reads 1 afterwards.
        Assert.Equal(1, Param("Fader", "FadeOut"));
        Do("key G");
        Assert.Equal(1, Param("Fader", "FadeIn"));
        // Fade_Out_Instance raises FadeOut to 2 at once. FadeIn reaches 2 only after a full
        // second: it still reads 1 at 0.9 s.
        Do("click fadingScript.Fade_Out_Instance", "wait 0.9");
        Assert.Equal(2, Param("Fader", "FadeOut"));
        Assert.Equal(1, Param("Fader", "FadeIn"));
        Do("wait 0.1");
        Assert.Equal(2, Param("Fader", "FadeIn"));
    }

    [Fact]
    public void TheSensorLogsFrontAndBack()
    {
        Play(1);
        // The sensor entering each marker prints that marker's own line once.
        Do("enter Sensor FrontMarker", "enter Sensor BackMarker");
        Assert.Equal(1, Printed("inFront"));
        Assert.Equal(1, Printed("inBack"));
    }
}
