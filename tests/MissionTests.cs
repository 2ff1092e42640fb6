/*
 * Checks the mission points of level 1, which the constructor loads before every test. Tests that
 * cover several points call Restart between them, so each mission starts from a freshly loaded
 * level. A mission completes either at once, after a fade, or after a cutscene in which
 * DummyPlayer stands in for Player. The waits pin down each of these delays.
 */
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    public MissionTests() => Play(1);

    static void Restart() => Do("click gamePlayScript.RestartButtonClicked");

    [Fact]
    public void BookStoreAndFinalPointsCompleteTheLevel()
    {
        // bookPoint completes the level at once and hides both itself and the controls.
        Do("enter Player bookPoint");
        Assert.True(Shown("CompleteImage") && !Shown("bookPoint") && ControlsHidden);

        Restart();
        // FadeOut has fired by 1.9 s, but the level completes only at 2 s.
        Do("enter Player inStore", "wait 1.9");
        Assert.Equal(1, Param("Fader", "FadeOut"));
        Assert.False(Shown("CompleteImage"));
        Do("wait 0.1");
        Assert.True(Shown("CompleteImage") && !Shown("inStore"));

        Restart();
        Do("enter Player finalPoint");
        Assert.True(Shown("CompleteImage") && !Shown("finalPoint") && ControlsHidden);
    }

    [Fact]
    public void PunctureAndPlantPlayTheDummySceneThenComplete()
    {
        // The puncture point swaps the player, the controls and the camera for DummyPlayer and its
        // camera. The level completes after 5 s.
        Do("enter Player puncture");
        Assert.True(Shown("DummyPlayer") && Shown("DummyPlayer_Cam") && !Shown("Player") && !Shown("Controls"));
        Do("wait 5");
        Assert.True(Shown("CompleteImage"));

        Restart();
        // plantPoint makes the swap only after one second, and it hides PlayerCamera as well.
        Do("enter Player plantPoint", "wait 1");
        Assert.True(Shown("DummyPlayer") && !Shown("Player") && !Shown("PlayerCamera") && ControlsHidden);
        Do("wait 5");
        Assert.True(Shown("CompleteImage"));
    }

    [Fact]
    public void PaintFadesInAndWakingUpBringsThePlayerBackAndShowsTheGuideOnce()
    {
        Do("enter Player paintPoint");
        // paintPoint stays visible while paintMarker is hidden.
        Assert.True(Shown("paintPoint") && !Shown("paintMarker"));
        Do("wait 1");
        Assert.True(Shown("DummyPlayer") && !Shown("Player"));
        float alpha = Scenes.materials[2].color.a;
        Do("wait 1");
        // Material 2's alpha rises by 0.1 per second, checked to three decimals. After a further
        // 1.5 s, material 3 has started to show.
        Assert.Equal(alpha + 0.1f, Scenes.materials[2].color.a, 3);
        Do("wait 1.5");
        Assert.True(Scenes.materials[3].color.a > 0);

        // Waking up restores Player, both cameras and the controls after 1 s. It also shows
        // ImageGuide and sets IsImageActive to 1.
        Do("click generalScript.wakeUpButtonClicked", "wait 1");
        Assert.True(Shown("Player") && Shown("PlayerCamera") && Shown("MapCamera") && !Shown("DummyPlayer") && !ControlsHidden);
        Assert.True(Shown("ImageGuide"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsImageActive"));
        Do("wait 3");
        // Three seconds later ImageGuide has been destroyed, not just hidden, so Obj finds
        // nothing. Completion follows 2 s after that.
        Assert.Null(Obj("ImageGuide"));
        Do("wait 2");
        Assert.True(Shown("CompleteImage"));
    }

    [Fact]
    public void BicyclePointsSwitchToTheBicycleWhichTheGuardFollowsAndTheFinishCompletes()
    {
        Do("enter Player BMXpoint", "wait 1");
        // BMXpoint swaps the player for the bicycle, which is placed at biCyclePoint, and opens
        // checkPoint2.
        Assert.True(Shown("bicycleControls") && Shown("bicycleManager") && Shown("checkPoint2") && !Shown("Player") && ControlsHidden);
        Assert.Equal(Position("biCyclePoint"), Position("bicycle"));
        // The guard's distance check now follows the bicycle, so placing the guard near it turns
        // alarmingImage1 red.
        Assert.Same(Obj("bicycle").transform, Obj("Guard").GetComponent<checkDistanceScript>().player);
        Do("move Guard 0 0 44");
        Assert.Equal(Color.red, Obj("alarmingImage1").GetComponent<UnityEngine.UI.Image>().color);
        // The bicycle itself, not Player, enters finalPoint to complete the level.
        Do("enter bicycle finalPoint", "wait 1");
        Assert.True(Shown("CompleteImage") && !Shown("bicycleControls"));

        Restart();
        Do("enter Player BMXpoint1", "wait 1");
        Assert.True(Shown("bicycleControls") && !Shown("Player"));
        Do("enter bicycle finalPoint1", "wait 1");
        // finalPoint1 moves the dummy camera to washingPoint and turns off its vehicle camera
        // controller. The washing scene then completes after 7 s.
        Assert.Equal(Position("washingPoint"), Position("DummyPlayer_Cam"));
        Assert.False(Obj("DummyPlayer_Cam").GetComponent<EVP.VehicleCameraController>().enabled);
        Assert.True(Shown("DummyPlayer") && !Shown("bicycleControls"));
        Do("wait 7");
        Assert.True(Shown("CompleteImage"));
    }

    [Fact]
    public void TheWarningShowsItsTextAndGoesAfterTwoAndAHalfSeconds()
    {
        Do("enter Player warning");
        Assert.True(Shown("warningImage"));
        Assert.Equal("Avoid RED area to get caught", TextOf("warningText"));
        Assert.Equal(true, Param("warningImage", "warningShow"));
        // The warning is still shown at 2.45 s and is gone at 2.5 s.
        Do("wait 2.45");
        Assert.True(Shown("warningImage"));
        Do("wait 0.05");
        Assert.False(Shown("warningImage"));
    }

    [Fact]
    public void TheRecorderPointSwapsThePlayersAnimatorController()
    {
        Do("move Player 3 0 4", "enter Player recorderPoint");
        // The "(Clone)" suffix marks an instantiated copy of the controller, and the player keeps
        // the position set just before.
        Assert.Equal("ThirdPersonAnimatorController 4(Clone)", Obj("Player").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.True(Shown("recordPlayer") && Shown("checkPoint2") && !Shown("recorderPoint"));
        Assert.Equal(new Vector3(3, 0, 4), Position("Player"));
    }

    [Fact]
    public void TheFailAreaFailsTheLevel()
    {
        Do("enter Player Fail");
        // The Fail area fails the level at once and hides the controls.
        Assert.True(Shown("FailImage") && ControlsHidden);
    }

    [Fact]
    public void TheControlsButtonsHideAndShowTheControls()
    {
        Do("click generalScript.Controls_Off");
        Assert.True(ControlsHidden);
        // ControlsOnClicked brings the controls back only after 0.5 s; they are still hidden at
        // 0.45 s.
        Do("click generalScript.ControlsOnClicked", "wait 0.45");
        Assert.True(ControlsHidden);
        Do("wait 0.05");
        Assert.False(ControlsHidden);
    }
}
