/*
 * Checks the Start scene's menus: the four-car showroom with its prices, locks, purchases and
 * video unlocks, the cash-for-ad button, back navigation behind the loading screen, and level
 * selection. Cars 1 to 3 count as owned when Car1Status to Car3Status is 1, and car0 shows no
 * lock. Cash holds the balance that CashText displays.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class StartSceneTests : GameTest
{
    /// <summary>
    /// The showroom opens by activating CarSelectionScene and hiding the main menu.
    /// </summary>
    static void OpenShowroom() => Do("click CarSelectionScene.SetActive true", "click MainMenuScene.SetActive false");

    [Fact]
    public void ShowroomWrapsAroundTheCarsAndShowsLocksPricesAndAdButtons()
    {
        // With thirdCar set to 1, the third car's video button stays hidden even while car2 is
        // shown.
        PlayerPrefs.SetInt("thirdCar", 1);
        OpenShowroom();
        // Left from car0 wraps to car3, which is locked at $ 3000 and offers its video button.
        Do("click carSelectionScript.LeftButtonClicked");
        Assert.True(Shown("car3") && !Shown("car0"));
        Assert.True(Shown("Locked") && Shown("BuyButton"));
        Assert.Equal("$ 3000", TextOf("CarPriceText"));
        Assert.True(Shown("fourthCarVideoButton") && !Shown("secondCarVideoButton") && !Shown("thirdCarVideoButton"));

        // Right from car3 wraps back to car0, which has no lock and an empty price.
        Do("click carSelectionScript.RightButtonClicked");
        Assert.True(Shown("car0") && !Shown("car3") && !Shown("Locked") && !Shown("fourthCarVideoButton"));
        Assert.Equal("", TextOf("CarPriceText"));

        Do("click carSelectionScript.RightButtonClicked");
        Assert.True(Shown("secondCarVideoButton") && !Shown("thirdCarVideoButton"));
        Do("click carSelectionScript.RightButtonClicked");
        Assert.True(Shown("car2") && !Shown("secondCarVideoButton") && !Shown("thirdCarVideoButton"));
    }

    [Fact]
    public void SelectSavesAnUnlockedCarAndOpensTheBuyFlowForALockedOne()
    {
        PlayerPrefs.SetInt("Car1Status", 1);
        OpenShowroom();
        // Car3 is locked and cash is 0, so Select opens NotEnoughCashDialouge and saves nothing.
        // The default of -1 tells an unset key apart from car 0.
        Do("click carSelectionScript.LeftButtonClicked", "click carSelectionScript.SelectButtonClicked");
        Assert.True(Shown("NotEnoughCashDialouge"));
        Assert.Equal(-1, PlayerPrefs.GetInt("SelectedCar", -1));

        // Right twice goes from car3 to car0 to car1, which Car1Status marks as owned. Select then
        // saves 1 and moves to level selection behind a half-second loading screen.
        Do("click carSelectionScript.OkNotEnoughCash", "click carSelectionScript.RightButtonClicked",
            "click carSelectionScript.RightButtonClicked", "click carSelectionScript.SelectButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar", -1));
        Assert.True(Shown("LevelSelectionScene") && !Shown("CarSelectionScene") && Shown("Loading"));
        Do("wait 0.5");
        Assert.False(Shown("Loading"));
    }

    [Fact]
    public void BuyingACarDeductsItsPriceOrSaysThatCashIsShort()
    {
        PlayerPrefs.SetInt("Cash", 1500);
        OpenShowroom();
        Do("click carSelectionScript.RightButtonClicked", "click carSelectionScript.BuyButtonClicked");
        // The buy dialog hides the arrow buttons until No or Yes is clicked.
        Assert.True(Shown("BuyDialougebox") && !Shown("LeftButton"));
        Do("click carSelectionScript.NoBuyDialouge");
        Assert.True(!Shown("BuyDialougebox") && Shown("LeftButton") && Shown("BuyButton"));

        Do("click carSelectionScript.BuyButtonClicked", "click carSelectionScript.YesBuyDialouge");
        // Cash of 1500 minus car1's price leaves 500, so car1 costs 1000. CashText updates at
        // once.
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Status"));
        Assert.Equal("500", TextOf("CashText"));

        Do("click carSelectionScript.RightButtonClicked");
        // Car2's price text is shown, and 500 cash is short of its price. Buying opens only the
        // not-enough-cash dialog, and cash stays 500.
        Assert.True(Obj("CarPriceText").GetComponent<UnityEngine.UI.Text>().enabled);
        Do("click carSelectionScript.BuyButtonClicked");
        Assert.True(Shown("NotEnoughCashDialouge") && !Shown("BuyDialougebox"));
        Do("click carSelectionScript.OkNotEnoughCash");
        Assert.False(Shown("NotEnoughCashDialouge"));
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void AFinishedAdAddsCashAndTheWatchButtonFollowsReadiness()
    {
        OpenShowroom();
        Assert.True(Shown("WatchVideoButton"));
        // A finished ad adds 500 cash and updates CashText.
        Do("click carSelectionScript.VideoAdForCash");
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("500", TextOf("CashText"));
        // Once no result is ready, the watch button hides within 0.05 s without another click.
        Advertisement.result = null;
        Do("wait 0.05");
        Assert.False(Shown("WatchVideoButton"));
    }

    [Fact]
    public void CarsUnlockAfterTwoOrThreeFinishedAds()
    {
        OpenShowroom();
        // Car1 needs two finished ads and cars 2 and 3 need three each. Before the last ad, the
        // status stays at 0.
        Do("click carSelectionScript.RightButtonClicked", "click carSelectionScript.SecondCarVideoFun");
        Assert.Equal(0, PlayerPrefs.GetInt("Car1Status"));
        Do("click carSelectionScript.SecondCarVideoFun");
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Status"));
        Assert.Equal(1, PlayerPrefs.GetInt("secondCar"));
        // Once car1 is unlocked it shows neither a lock nor a video button.
        Assert.True(!Shown("secondCarVideoButton") && !Shown("Locked"));

        Do("click carSelectionScript.RightButtonClicked", "click carSelectionScript.ThirdCarVideoFun", "click carSelectionScript.ThirdCarVideoFun");
        Assert.Equal(0, PlayerPrefs.GetInt("Car2Status"));
        Do("click carSelectionScript.ThirdCarVideoFun");
        Assert.Equal(1, PlayerPrefs.GetInt("Car2Status"));

        Do("click carSelectionScript.RightButtonClicked", "click carSelectionScript.fourthCarVideoFun", "click carSelectionScript.fourthCarVideoFun");
        Assert.Equal(0, PlayerPrefs.GetInt("Car3Status"));
        Do("click carSelectionScript.fourthCarVideoFun");
        Assert.Equal(1, PlayerPrefs.GetInt("Car3Status"));
        Assert.Equal(1, PlayerPrefs.GetInt("fourthCar"));
    }

    [Fact]
    public void BackReturnsToTheMainMenuFromTheShowroomAndTheLevelSelection()
    {
        OpenShowroom();
        // Back from the showroom returns to the main menu behind the loading screen, which is gone
        // after 0.5 s.
        Do("click carSelectionScript.BackButtonClicked");
        Assert.True(Shown("MainMenuScene") && !Shown("CarSelectionScene") && Shown("Loading"));
        Do("wait 0.5");
        Assert.False(Shown("Loading"));

        Do("click MainMenuScene.SetActive false", "click LevelSelectionScene.SetActive true", "click levelSelectionScript.BackButtonClicked");
        Assert.True(Shown("MainMenuScene") && !Shown("LevelSelectionScene"));
        // Back from level selection also returns to the main menu; the loading screen is gone by
        // 0.7 s.
        Do("wait 0.7");
        Assert.False(Shown("Loading"));
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsAndLoadsTheChosenOne()
    {
        PlayerPrefs.SetInt("totalLevels", 3);
        Do("click LevelSelectionScene.SetActive true");
        // With totalLevels at 3, lock1 and lock3 are hidden while lock4 and lock10 still show.
        Assert.True(!Shown("lock1") && !Shown("lock3") && Shown("lock4") && Shown("lock10"));

        // Button index 2 is level 3. The loaded scene stays 0 until the half-second load ends,
        // when one interstitial is printed and scene 1 opens.
        Do("click levelSelectionScript.LevelButtonClicked 2");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Shown("Loading"));
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.5");
        Assert.Equal(1, Printed("Interstitial shown"));
        Assert.Equal(1, Application.loadedLevel);
    }
}
