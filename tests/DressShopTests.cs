/*
 * Checks the outfit shop in level 1, which the constructor opens before every test. It covers
 * applying an owned outfit, refusing a locked one, unlocking an outfit through a rewarded video on
 * either ad path, and an unpaid in-app purchase. Ownership is kept in PlayerPrefs under each
 * outfit's name. The applied outfit shows in the shared Scenes.materials: material 0 carries the
 * top and material 1 the bottom.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DressShopTests : GameTest
{
    public DressShopTests() => Play(1);

    [Fact]
    public void TheShopAppliesAnOwnedOutfitAndRefusesALockedOne()
    {
        Do("click levelhandlerScript.dressselectionDialogactive");
        Assert.True(Shown("dressSelectionDialog") && ControlsHidden);

        // The orange lock is still active, so the click only prints a message. The texture and the
        // pref both stay at their defaults.
        Do("click levelhandlerScript.ClothesTextures 1 orange");
        Assert.Equal(1, Printed("texture is locked"));
        Assert.Same(Scenes.tops[0], Scenes.materials[0].mainTexture);
        Assert.Equal(0, PlayerPrefs.GetInt("orange"));

        Do("click levelhandlerScript.ClothesTextures 0 default");
        Assert.Equal(1, PlayerPrefs.GetInt("default"));
        Assert.True(Shown("purchaseConfirmation"));
        Do("wait 2");
        Assert.False(Shown("purchaseConfirmation"));

        // Hiding the lock by hand is what lets the same click apply tops[1] and bottoms[1]. The
        // lock's active state decides whether the outfit applies.
        Do("click orangeLock.SetActive false", "click levelhandlerScript.ClothesTextures 1 orange");
        Assert.Same(Scenes.tops[1], Scenes.materials[0].mainTexture);
        Assert.Same(Scenes.bottoms[1], Scenes.materials[1].mainTexture);
        Assert.Equal(1, PlayerPrefs.GetInt("orange"));

        Do("click levelhandlerScript.LockActive false", "click dressSelectionDialog.SetActive false");
        Assert.True(!Shown("dressSelectionDialog") && !ControlsHidden);
    }

    [Fact]
    public void ARewardedVideoUnlocksAnOutfitThroughTheMediationManagerOrTheAdService()
    {
        // Here ISMediationManager is active and grants the reward. The "Reward is giving" count of
        // 1 further down shows that this first path prints nothing.
        Do("click levelhandlerScript.ShowBuyDialog orangeLock", "click BuyDressDialog.SetActive true", "click levelhandlerScript.ShowRewardedVideo");
        Assert.True(!Shown("BuyDressDialog") && !Obj("orangeLock").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("orange"));

        Do("click ISMediationManager.SetActive false");
        Do("click levelhandlerScript.ShowBuyDialog blackLock", "click BuyDressDialog.SetActive true", "click levelhandlerScript.ShowRewardedVideo");
        Assert.True(!Shown("BuyDressDialog") && !Obj("blackLock").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("black"));
        Assert.Equal(1, Printed("Reward is giving"));

        // With a null result the video path reports that no ad is available. The lock stays, and
        // the message is gone after two seconds.
        Advertisement.result = null;
        Do("click levelhandlerScript.ShowBuyDialog whiteLock", "click levelhandlerScript.ShowRewardedVideo");
        Assert.Equal("Sorry No Ads Avaialable This time", TextOf("purchaseConfirmationText"));
        Assert.True(Obj("whiteLock").activeSelf);
        Do("wait 2");
        Assert.False(Shown("purchaseConfirmation"));
    }

    [Fact]
    public void AnInAppPurchaseIsUnpaidAndTheOutfitStaysLocked()
    {
        // CheckInAppAvailable ends in a not-paid failure, and both the lock and the pref must stay
        // as they were.
        Do("click levelhandlerScript.ShowBuyDialog orangeLock", "click levelhandlerScript.CheckInAppAvailable");
        Assert.Equal(1, Printed("Purchase of orange failed: not paid"));
        Assert.True(Obj("orangeLock").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("orange"));
    }
}
