/*
 * Sets up the level scene's outfit shop and its active level. Awake starts Unity Ads, hides the
 * lock on each outfit that PlayerPrefs marks as owned, and turns on the level object for
 * CurrentLevel. A lock button first records itself through ShowBuyDialog. The outfit is then
 * unlocked either by a rewarded video or by an in-app purchase through Purchaser. The video comes
 * from the mediation manager when one is in the scene, and from Unity Ads otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class levelhandlerScript : MonoBehaviour {

    public GameObject[] Levels;

    public GameObject dressSelectButton, dressSelectionDialog, BuyDressDialog, purchaseConfirmation;

    public GameObject ImageGuide;

    public Material[] thiefboyClothesMat;
    public Texture[] thiefboyTop,thiefboyBottom;

    public Image[] lockedImages;

    int currentLevel, count;
    private bool isVideoShowing;
    private GameObject lockedImagetoRemove;

    void Awake()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        if (PlayerPrefs.GetInt("orange") == 1 || PlayerPrefs.GetInt("black") == 1 || PlayerPrefs.GetInt("white") == 1)
        {
            if (PlayerPrefs.GetInt("orange") == 1)
            {
                lockedImages[0].gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt("black") == 1)
            {
                lockedImages[1].gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetInt("white") == 1)
            {
                lockedImages[2].gameObject.SetActive(false);
            }
        }
        else
        {
            // With no owned outfits, both clothes materials are reset to the first top and bottom
            // textures.
            thiefboyClothesMat[0].mainTexture = thiefboyTop[0];
            thiefboyClothesMat[1].mainTexture = thiefboyBottom[0];
        }

        

        currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            // In the macOS editor the guide flag is cleared, so the guide image shows again on
            // every run there.
            PlayerPrefs.SetInt("IsImageActive", 0);
        }
        print("Current level Levelhandler:" + currentLevel);
        foreach (GameObject i in Levels)
        {
            i.SetActive(false);
        }

        // CurrentLevel is one-based, so level 1 turns on Levels[0].
        Levels[currentLevel - 1].SetActive(true);
    }

    public void dressselectionDialogactive()
    {
        print("here");
        dressSelectionDialog.gameObject.SetActive(true);
        FindObjectOfType<generalScript>().Controls_Off();
    }

    public void dressSelectButtonActive()
    {
        if (PlayerPrefs.GetInt("IsImageActive") == 0)
        {
            ImageGuide.gameObject.SetActive(true);
            // The guide shows once: it is destroyed after 3 seconds, and the flag stored as 1
            // keeps it from showing again.
            Destroy(ImageGuide, 3);
            PlayerPrefs.SetInt("IsImageActive", 1);
        }
    }

    public void ClothesTextures(int textureNum)
    {
        print("Texture " + textureNum);
        // The clicked button counts as unlocked only when its first child is inactive. Only then
        // are the textures at textureNum applied and the button's name saved as a PlayerPrefs key
        // set to 1.
        if (!EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.activeSelf)
        {
            thiefboyClothesMat[0].mainTexture = thiefboyTop[textureNum];
            thiefboyClothesMat[1].mainTexture = thiefboyBottom[textureNum];
            PlayerPrefs.SetInt(EventSystem.current.currentSelectedGameObject.name, 1);
            // count stops growing at lockedImages.Length + 1, so with three locks it ends at 4.
            if (count <= lockedImages.Length)
            {
                count = count + 1;
            }
            print("unlocked " + count);
            print("New Texture is applied");
            purchaseConfirmation.gameObject.SetActive(true);
            Invoke("DestroyConfirmation",2f);
        }
        else
        {
            print("texture is locked");
        }
    }

    void DestroyConfirmation()
    {
        purchaseConfirmation.gameObject.SetActive(false);
    }

    public void LockActive(bool status)
    {
        FindObjectOfType<generalScript>().Controls_On();
        print(FindObjectOfType<generalScript>());
    }

    public void ShowBuyDialog()
    {
        // Remembers the clicked lock. LockedImageRemoveAfterReward and CheckInAppAvailable act on
        // it, so this must run before either.
        lockedImagetoRemove = EventSystem.current.currentSelectedGameObject;
    }

    public void ShowRewardedVideo()
    {
        if(FindObjectOfType<ISMediationManager>() == null)
        {
            // Without a mediation manager, Unity Ads is used directly. isVideoShowing blocks a
            // second request while a video is open, and an ad that is not ready shows the sorry
            // message for 2 seconds.
            if (Advertisement.IsReady() && !isVideoShowing)
            {
                isVideoShowing = true; 
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Debug.Log(Advertisement.IsReady("rewardedVideo"));
                Advertisement.Show("rewardedVideo", options);
                BuyDressDialog.gameObject.SetActive(false);
            }
            else if(!isVideoShowing)
            {
                RewardedVideoisNotAvailable();
            }
        }
        else if (FindObjectOfType<ISMediationManager>().isRewardedVideoAvailable() && !isVideoShowing)
        {
            // With a mediation manager, the video plays only when the manager reports one
            // available; otherwise nothing is shown.
            isVideoShowing = true;
           
            FindObjectOfType<ISMediationManager>().ShowRewardedVideo();
            BuyDressDialog.gameObject.SetActive(false);
        }
            
    }

    public void RewardedVideoisNotAvailable()
    {
        print("video ad in not available this time");
        purchaseConfirmation.gameObject.SetActive(true);
        purchaseConfirmation.transform.GetChild(0).transform.GetComponent<Text>().text = "Sorry No Ads Avaialable This time";
        Invoke("RewardedVideoDeactive", 2f);
    }

    void RewardedVideoDeactive()
    {
        purchaseConfirmation.gameObject.SetActive(false);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                print("Reward is giving");
                // Only a finished video unlocks the remembered outfit.
                LockedImageRemoveAfterReward();
                break;
            case ShowResult.Skipped:
                print("Player Skip the ad");
                isVideoShowing = false;
                break;
            case ShowResult.Failed:
                print("Failed to launch ad");
                isVideoShowing = false;
                break;
        }
    }

    public void LockedImageRemoveAfterReward()
    {
        BuyDressDialog.gameObject.SetActive(false);
        // The flag is cleared here after a reward, and in HandleShowResult after a skipped or
        // failed Unity Ads video, so a later request can show another.
        isVideoShowing = false;
        lockedImagetoRemove.gameObject.SetActive(false);
        // The unlock is saved as a PlayerPrefs key named after the lock's parent object.
        PlayerPrefs.SetInt(lockedImagetoRemove.transform.parent.name, 1);
    }

    public void CheckInAppAvailable()
    {
        // The product id for the purchase is the lock's parent name, the same name a rewarded
        // unlock stores as its PlayerPrefs key.
        FindObjectOfType<Purchaser>().BuyNonConsumable(lockedImagetoRemove.transform.parent.name);
    }
}
