/*
 * Runs one gameplay scene's countdown and its pause, fail and complete flows on the HUD. Update
 * counts the level time down and fails the level when it reaches zero, while other scripts call
 * CompleteImage or FailedImage directly. Either result runs a chain of Invoke calls: the result
 * image, then the please-wait panel, then an interstitial ad when No_Ads is 0, then the final
 * dialog. The chain ends by freezing Time.timeScale at 0, which the button handlers set back to 1.
 * Progress lives in PlayerPrefs: CurrentLevel picks the level, totalLevels counts unlocked levels
 * and Cash collects rewards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamePlayScript : MonoBehaviour {

    public static gamePlayScript GamePlayScript;

    /// <summary>
    /// Gameplay buttons are shown or hidden together; Start hides them until the objective dialog
    /// is dismissed.
    /// </summary>
    public GameObject[] GameButtons;

    //Failed Complete image
    public GameObject FailImg, CompImg;
    //loading
    public GameObject Loading;

    //Dialouge Boxes
    public GameObject ObjectiveDialougeBox, PauseDialougeBox, GameCompleteDialouge, GameFailDialouge;

    //gameTime

    public Text TimeText;
    public float LevelTime;
    private float currentTime;

    //minimap
    public GameObject miniMap;

    //please wait
    public GameObject pleaseWait;

    private bool isGameComplete, isGameFail;

    public static bool isGameOver;

	void Awake () {
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        // Awake runs before Start, so the countdown always starts from 10000 seconds, shown as
        // "166 : 40", whatever the Inspector held.
        LevelTime = 10000;
        Time.timeScale = 1;
        print("CurrentLevelGamePlay: " + currentLevel);
    }


	void Start () {
        Time.timeScale = 1;
        isGameFail = false;
        HideGameButtons();

        Loading.SetActive(false);
        PauseDialougeBox.SetActive(false);
        GameCompleteDialouge.SetActive(false);
        GameFailDialouge.SetActive(false);
        currentTime = LevelTime;
        // Invoke runs on scaled time, so the banner is hidden two seconds of unpaused play after
        // the scene starts.
        Invoke("Hidebanner", 2);
    }


    void Hidebanner()
    {
        FindObjectOfType<ISMediationManager>().HideBanner();
    }

    void Update()
    {
        // Time.deltaTime is scaled, so the countdown stops while timeScale is 0 during pause or on
        // a result dialog. Only the shown value is clamped at zero; currentTime itself keeps going
        // negative.
        currentTime -= Time.deltaTime;
        TimeText.text = ToMinuteSeconds(currentTime > 0 ? currentTime : 0);

        // If the level was already completed, FailedImage returns early, but the flag set below
        // still stops this check from running every frame.
        if(!isGameFail && currentTime <= 0)
        {
            FailedImage();
            print("Fail");
            isGameFail = true;
        }

    }
   
   public void HideGameButtons()
    {
        foreach(GameObject i in GameButtons)
        {
            i.SetActive(false);
        }
    }

    public void ShowGameButtons()
    {
        foreach (GameObject i in GameButtons)
        {
            i.SetActive(true);
        }
    }

    /// <summary>
    /// Dismissing the objective dialog resumes time and brings back the buttons that Start hid.
    /// </summary>
    public void OKObjectiveDialouge()
    {
        Time.timeScale = 1;
        ObjectiveDialougeBox.SetActive(false);
        ShowGameButtons();
    }

    public void PauseButtonClicked()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so ads show until No_Ads is stored as
        // nonzero.
        if (PlayerPrefs.GetInt("No_Ads") == 0)
        {

            FindObjectOfType<ISMediationManager>().ShowBanner();
            FindObjectOfType<ISMediationManager>().ShowInterstitial();
        }

        // A timeScale of 0 stops the countdown and any pending Invoke until ResumeButtonClicked
        // sets it back to 1.
        Time.timeScale = 0;
        PauseDialougeBox.SetActive(true);
        HideGameButtons();
    }

    public void HomeButtonClicked()
    {
        FindObjectOfType<ISMediationManager>().ShowInterstitial();
        Application.LoadLevel("Start");
    }

    public void RestartButtonClicked()
    {
        Application.LoadLevel(Application.loadedLevel);
        ShowGameButtons();
    }

    public void ResumeButtonClicked()
    {
        FindObjectOfType<ISMediationManager>().HideBanner();
        Time.timeScale = 1;
        PauseDialougeBox.SetActive(false);
        ShowGameButtons();
    }

    public void FailedImage()
    {
        //Only the first fail or complete of a level runs its sequence
        if (isGameFail || isGameComplete)
        {
            return;
        }
        isGameFail = true;
        isGameOver = true;
        HideGameButtons();
        miniMap.SetActive(false);
        FailImg.SetActive(true);
        // Fail chain timing: the image shows for 0.7 s and the please-wait panel for 0.5 s. Then
        // comes the ad, and 0.5 s later the game-over dialog, about 1.7 s in all.
        Invoke("pleaseWaitTrueFail", 0.7f);
    }

    void pleaseWaitTrueFail()
    {
        pleaseWait.SetActive(true);
        FailImg.SetActive(false);
        Invoke("FailAdCall", 0.5f);
    }

    void FailAdCall()
    {
        pleaseWait.SetActive(false);
        if (PlayerPrefs.GetInt("No_Ads") == 0)
        {
            FindObjectOfType<ISMediationManager>().ShowInterstitial();
        }
        Invoke("ShowGameOver", 0.5f);
    }

    public void ShowGameOver()
    {
        HideGameButtons();
        GameFailDialouge.SetActive(true);
        Time.timeScale = 0;
    }


    public void CompleteImage()
    {
        if (isGameFail || isGameComplete)
        {
            return;
        }
        isGameComplete = true;
        HideGameButtons();
        miniMap.SetActive(false);
        CompImg.SetActive(true);

        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        // Only clearing the newest unlocked level raises totalLevels. With totalLevels 3,
        // finishing level 3 sets it to 4, while replaying level 2 changes nothing.
        if (currentLevel == totalLevels)
        {
            totalLevels = totalLevels + 1;
            PlayerPrefs.SetInt("totalLevels", totalLevels);
        }
        Invoke("pleaseWaitTrueComplete", 0.7f);
    }

    void pleaseWaitTrueComplete()
    {
        pleaseWait.SetActive(true);
        CompImg.SetActive(false);
        Invoke("CompAdCall", 0.5f);
    }

    void CompAdCall()
    {
        pleaseWait.SetActive(false);
        if (PlayerPrefs.GetInt("No_Ads") == 0)
        {
            FindObjectOfType<ISMediationManager>().ShowInterstitial();
        }
        Invoke("ShowGameComplete", 0.5f);
    }

    public void ShowGameComplete()
    {       
        GameCompleteDialouge.SetActive(true);
        Time.timeScale = 0;
        Debug.Log(PlayerPrefs.GetInt("Cash"));
        // Each completion adds 1000 to the stored Cash; the guard in CompleteImage limits this to
        // once per scene load.
        AddCash(1000);
    }

    private void AddCash(int RewardedCash)
    {
        int Cash = PlayerPrefs.GetInt("Cash");
        Cash = Cash + RewardedCash;
        PlayerPrefs.SetInt("Cash", Cash);

    }


    public void NextButtonClicked()
    {
        // The complete dialog froze time, so timeScale is restored before the next scene loads.
        Time.timeScale = 1;
        Loading.SetActive(true);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        print("currentLevel: " + currentLevel);
        currentLevel = currentLevel + 1;
        print("currentLevel++: " + currentLevel);
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        // levelManager reads this zero-based index. Going from CurrentLevel 3 to 4 stores 3, which
        // selects the fourth entry of its Levels array; past level 10 the Start scene loads
        // instead.
        levelManager.levelNoforGamePlay = currentLevel - 1;
        if (currentLevel <= 10)
        {
            Application.LoadLevel("GamePlay");
            print("next in if: " + currentLevel);
        }
        else
        {
            Application.LoadLevel("Start");
        }
        
    }

    string ToMinuteSeconds(float time)
    {
        // The cast truncates toward zero; Update passes no negative time, so the countdown stops
        // at "0 : 00". For example, 125.7 s shows as "2 : 05".
        int minutes = (int)time / 60;
        int seconds = (((int)time) % 60);

        if (seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }
        else
        {
            return minutes + " : " + seconds;
        }
    }
}
