/*
 * Checks rules that cut across screens: the No_Ads pref, when completing a level raises
 * totalLevels, which ad results pay out, the guard's distance bands, and what follows the last
 * level.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void NoAdsSuppressesEveryInterstitial()
    {
        // With No_Ads set to 1, no interstitial or banner is printed at all. That holds for the
        // level load, pause, completion and failure.
        PlayerPrefs.SetInt("No_Ads", 1);
        Play(1);
        Do("click gamePlayScript.PauseButtonClicked", "click gamePlayScript.ResumeButtonClicked",
            "click gamePlayScript.CompleteImage", "wait 2", "click gamePlayScript.RestartButtonClicked",
            "click gamePlayScript.FailedImage", "wait 2");
        Assert.True(Shown("GameFailDialouge"));
        Assert.Equal(0, Printed("Interstitial shown"));
        Assert.Equal(0, Printed("Banner shown"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNone()
    {
        // With totalLevels already at 3, completing level 2 leaves it at 3.
        PlayerPrefs.SetInt("totalLevels", 3);
        Play(2);
        Do("click gamePlayScript.CompleteImage");
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
    }

    [Fact]
    public void ASkippedOrFailedAdGivesNothing()
    {
        Do("click CarSelectionScene.SetActive true", "click carSelectionScript.RightButtonClicked");
        Advertisement.result = ShowResult.Skipped;
        // Car 1 needs two finished ads, so a skip, a failure and a single finish leave Car1Status
        // at 0. The cash ad here was skipped as well, so cash stays 0.
        Do("click carSelectionScript.VideoAdForCash", "click carSelectionScript.SecondCarVideoFun");
        Advertisement.result = ShowResult.Failed;
        Do("click carSelectionScript.SecondCarVideoFun");
        Advertisement.result = ShowResult.Finished;
        Do("click carSelectionScript.SecondCarVideoFun");
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car1Status"));

        Play(1);
        Do("click ISMediationManager.SetActive false", "click levelhandlerScript.ShowBuyDialog orangeLock");
        // The outfit path through the ad service behaves the same way: a skip keeps the lock, and
        // the next finished ad unlocks the outfit.
        Advertisement.result = ShowResult.Skipped;
        Do("click levelhandlerScript.ShowRewardedVideo");
        Assert.True(Obj("orangeLock").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("orange"));
        Advertisement.result = ShowResult.Finished;
        Do("click levelhandlerScript.ShowRewardedVideo");
        Assert.Equal(1, PlayerPrefs.GetInt("orange"));
    }

    /// <summary>
    /// The rows bracket each band. At 15 and 10 the alarm is yellow, at 9 and 4 it is red, from 3
    /// down to 1.6 it is white without failing, and at 1.4 the level fails.
    /// </summary>
    [Theory]
    [InlineData(16, "green", false)]
    [InlineData(15, "yellow", false)]
    [InlineData(10, "yellow", false)]
    [InlineData(9, "red", false)]
    [InlineData(4, "red", false)]
    [InlineData(3, "white", false)]
    [InlineData(1.6, "white", false)]
    [InlineData(1.4, "white", true)]
    public void TheGuardsDistanceBandsMeetAtTheirEdges(float distance, string colour, bool fails)
    {
        Play(1);
        // The colour starts as opaque white, so the white rows pass when the guard's code leaves
        // the colour alone or sets that same white.
        Obj("alarmingImage").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
        Do($"move Guard {distance} 0 0");
        var expected = colour switch { "green" => Color.green, "yellow" => Color.yellow, "red" => Color.red, _ => new Color(1, 1, 1, 1) };
        Assert.Equal(expected, Obj("alarmingImage").GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(fails, Shown("FailImage"));
    }

    [Fact]
    public void NextPastLevelTenReturnsToTheStartScene()
    {
        Play(10);
        // Next from level 10 loads scene 0, while CurrentLevel still advances to 11.
        Do("click gamePlayScript.NextButtonClicked");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(11, PlayerPrefs.GetInt("CurrentLevel"));
    }
}
