/*
 * Runs the level-selection menu. It shows a lock on each level button past the unlocked count.
 * Starting a level stores it in PlayerPrefs and levelManager, shows an ad when allowed and loads
 * the GamePlay scene.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class levelSelectionScript : MonoBehaviour
{
    public GameObject[] locks;
    public GameObject Loading, pleaseWait;
    public GameObject MainMenuScene, LevelSelectionScene, CarSelectionScene;

    void Awake()
    {
    }

    void Start()
    {
        Time.timeScale = 1;
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        for (int d = 0; d < 10; d++)
        {
            locks[d].SetActive(true);
        }

        // This unlocks the first totalLevels buttons: with totalLevels 3, locks 0 to 2 are hidden
        // and the rest stay shown.
        for (int i = 0; i < totalLevels && i < locks.Length; i++)
        {
            locks[i].SetActive(false);
        }

    }

    public void LevelButtonClicked(int level)
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        // level is zero-based, so button 0 stores CurrentLevel 1 and levelNoforGamePlay 0.
        PlayerPrefs.SetInt("CurrentLevel", (level + 1));
        levelManager.levelNoforGamePlay = level;
        Loading.SetActive(true);
        // The loading panel shows for half a second before adCall plays any ad and starts loading
        // the scene.
        Invoke("adCall", 0.5f);
        Invoke("LoadingFalse",1f);

        Debug.Log(level);
    }

    public void BackButtonClicked()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        Loading.SetActive(true);
        allScenesHide();
        MainMenuScene.SetActive(true);
        Invoke("LoadingFalseback", 0.7f);
    }

    public void allScenesHide()
    {
        MainMenuScene.SetActive(false);
        LevelSelectionScene.SetActive(false);
        CarSelectionScene.SetActive(false);

    }

    void LoadingFalse()
    {
        pleaseWait.SetActive(true);
        Loading.SetActive(false);
    }

    void LoadingFalseback()
    {
        Loading.SetActive(false);
    }
    void adCall()
    {
        if (PlayerPrefs.GetInt("No_Ads") == 0)
        {
            FindObjectOfType<ISMediationManager>().ShowInterstitial();

        }
        Invoke("pleaseWaitFalse", 0.5f);
        Application.LoadLevel("GamePlay");
    }



    void pleaseWaitFalse()
    {
        pleaseWait.SetActive(false);

    }
}
