using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Showroom controller: each child of this object is one car, shown one at a time. PlayerPrefs keys
/// "Car&lt;n&gt;Status" (1 = unlocked), "Cash", "SelectedCar" and the per-car ad flags persist the
/// state.
/// </summary>
public class carSelectionScript : MonoBehaviour
{
    //Elements of UI i.e. buttomns, Text etc, and it is empty array of game object. All cars are the part of this array
    [Header("UI")]
    private GameObject[] carList;
    //For index track of array
    int index;

    [Space]
    [Header("Buttons & Text")]
    //Some GameObject of UI, to call actions events
    public GameObject LeftButton, RightButton, Locked;
    public Text CashText, CarPriceText;
    public GameObject BuyButton, WatchVideoButton;

    [Space]
    [Header("Car Prices")]
    //Value of Cars
    public int[] CarPrices;

    /// <summary>
    /// The three scene panels are toggled as a group by allScenesHide, so exactly one can be shown
    /// after a switch.
    /// </summary>
    [Header("Dialouge")]
    //Some GameObject of UI, to call actions events
    public GameObject BuyDialougebox, NotEnoughCashDialouge, Loading;
    public GameObject MainMenuScene, LevelSelectionScene, CarSelectionScene;
    public GameObject secondCarVideoButton;
    /// <summary>
    /// Count of finished ads for the second car in this session only; it is not saved, so progress
    /// toward an ad unlock resets when the scene reloads.
    /// </summary>
    int secondCar;
    public GameObject thirdCarVideoButton;
    int thirdCar;
    public GameObject fourthCarVideoButton;
    int fourthCar;

    private void Start()
    {
        //Time is normal
        Time.timeScale = 1;
        //Buy button set false
        BuyButton.SetActive(false);
        //Loading set false
        Loading.SetActive(false);
        //Set free Cash
        CashText.text = " " + PlayerPrefs.GetInt("Cash");
        //Intialize array
        carList = new GameObject[transform.childCount];

        //Fill array with car
        for (int i = 0; i < transform.childCount; i++)
        {
            //Assigning car in array
            carList[i] = transform.GetChild(i).gameObject;
        }

        //Set off all cars
        foreach (GameObject go in carList)
        {
            // All cars start hidden so that only the one at index is visible; index defaults to 0,
            // which matches the car shown below.
            go.SetActive(false);
        }

        //Activate first car
        if (carList[0])
        {
            // Start assumes at least one child; with none, carList[0] throws before this check can
            // run.
            carList[0].SetActive(true);
        }

    }

    private void Update()
    {
        // Polled every frame so the cash video button follows ad readiness as ads load or are used
        // up.
        if (Advertisement.IsReady())
        {
            WatchVideoButton.SetActive(true);
        }
        else
        {
            WatchVideoButton.SetActive(false);
        }
    }

    //When Left button clicked
    public void LeftButtonClicked()
    {
        //Find audio source from gameobject "buttonclick" and play the sound
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();

        //Set off active car
        carList[index].SetActive(false);
        //Index decreament
        index--;
        //Clamed the index
        if (index < 0)
        {
            // Wraps to the last car, so with 4 cars pressing left from index 0 lands on index 3.
            index = carList.Length - 1;
        }

        print("indexLeft: " + index);
        //get secondCar,thirdCar and fourthCar status
        int secondCarStatus = PlayerPrefs.GetInt("secondCar");
        int thirdCarStatus = PlayerPrefs.GetInt("thirdCar");
        int fourthCarStatus = PlayerPrefs.GetInt("fourthCar");


        print("Second " + secondCarStatus + " third " + thirdCarStatus + " forth " + fourthCarStatus);

        // Indexes 1 to 3 map to the second, third and fourth cars' ad-unlock flags; only the
        // button for the shown, not yet unlocked car is active, as CarStatus hides it for an owned
        // car. Indexes above 3 leave the buttons as they were.
        if (index == 0)
        {
            //Not show button and text
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }

        if (secondCarStatus == 1 && index == 1)
        {

            //Not show button and text
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }
        else if (secondCarStatus == 0 && index == 1)
        {
            //Show button and text for second car
            secondCarVideoButton.SetActive(true);
            //Not show button and text for third and fourth car
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }

        if (thirdCarStatus == 1 && index == 2)
        {
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }
        else if (thirdCarStatus == 0 && index == 2)
        {
            //Not show button and text for second and fourth car
            secondCarVideoButton.SetActive(false);
            //Show button and text for third car
            thirdCarVideoButton.SetActive(true);
            fourthCarVideoButton.SetActive(false);
        }

        if (fourthCarStatus == 1 && index == 3)
        {
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }
        else if (fourthCarStatus == 0 && index == 3)
        {
            //Not show button and text for second and third car
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            //Show button and text for fourth car
            fourthCarVideoButton.SetActive(true);
        }




        //Show Player car
        carList[index].SetActive(true);
        //Check Status of player car 
        CarStatus(index);
    }

    //Same as left button function
    public void RightButtonClicked()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        carList[index].SetActive(false);
        index++;
        // Wraps past the last car back to the first, so with 4 cars index 3 plus one becomes 0.
        if (index == carList.Length)
        {
            index = 0;
        }
        print("indexRight: " + index);

        int secondCarStatus = PlayerPrefs.GetInt("secondCar");
        int thirdCarStatus = PlayerPrefs.GetInt("thirdCar");
        int fourthCarStatus = PlayerPrefs.GetInt("fourthCar");


        print("Second " + secondCarStatus + " third " + thirdCarStatus + " forth " + fourthCarStatus);

        // Same button rules as LeftButtonClicked; keep the two in step when changing either.
        if (index == 0)
        {
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }

        if (secondCarStatus == 1 && index == 1)
        {

            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }
        else if (secondCarStatus == 0 && index == 1)
        {
            secondCarVideoButton.SetActive(true);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }

        if (thirdCarStatus == 1 && index == 2)
        {
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }
        else if (thirdCarStatus == 0 && index == 2)
        {
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(true);
            fourthCarVideoButton.SetActive(false);
        }

        if (fourthCarStatus == 1 && index == 3)
        {
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(false);
        }
        else if (fourthCarStatus == 0 && index == 3)
        {
            secondCarVideoButton.SetActive(false);
            thirdCarVideoButton.SetActive(false);
            fourthCarVideoButton.SetActive(true);
        }
        carList[index].SetActive(true);
        CarStatus(index);
    }

    //Check the status of car
    void CarStatus(int carNumber)
    {
        //Not First car
        if (carNumber != 0)
        {
            //Status of player car
            int status = PlayerPrefs.GetInt("Car" + carNumber + "Status");
            //if status 0 than Car is LOCKED
            if (status == 0)
            {
                //Show LOCK text and BUUY button
                Locked.SetActive(true);
                BuyButton.SetActive(true);
                //and show Price text
                CarPriceText.enabled = true;
                CarPriceText.text = "$ " + CarPrices[carNumber];
            }
            //If status 1 car is UNLOCKED car
            else if (status == 1)
            {
                Locked.SetActive(false);
                BuyButton.SetActive(false);
                //An owned car, bought or unlocked by ads, needs no video button
                secondCarVideoButton.SetActive(false);
                thirdCarVideoButton.SetActive(false);
                fourthCarVideoButton.SetActive(false);
                CarPriceText.text = string.Empty;
            }
        }
        //If car number 0 than this is first car of game which is always unlocked
        else if (carNumber == 0)
        {
            Locked.SetActive(false);
            BuyButton.SetActive(false);
            CarPriceText.text = string.Empty;
        }
    }

    //Select button
    public void SelectButtonClicked()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        // Status is read before the index 0 check, but car 0 is selectable even with a saved
        // status of 0.
        int status = PlayerPrefs.GetInt("Car" + index + "Status");

        Debug.Log(PlayerPrefs.GetInt("Car" + index + "Status"));
        //If car status is unlock(1) or car number is 0 
        if (status == 1 || (index == 0))
        {
            //Car is selected and Player pref save it
            PlayerPrefs.SetInt("SelectedCar", index);
            //Loading true
            Loading.SetActive(true);
            //After few second activate LoadingFalse function
            Invoke("LoadingFalse", (.5f));

            //Go to level selection
            allScenesHide();
            LevelSelectionScene.SetActive(true);

        }
        //else car is locked
        else
        {
            //Show Buy dialouge
            BuyButtonClicked();
        }
    }

    //Buy button is clicked
    public void BuyButtonClicked()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        //Player cash
        int cash = PlayerPrefs.GetInt("Cash");
        //If player cash is greater than equal to car price
        if (cash >= CarPrices[index])
        {
            //Activate BuyDialouge
            BuyDialougebox.SetActive(true);
            //Hide some buttons
            HideButtons();
        }
        //Activae NotEnoghcasDialouge
        else
        {
            // Both dialogs hide the navigation buttons so the index cannot change while one is
            // open.
            NotEnoughCashDialouge.SetActive(true);
            //Hide buttons
            HideButtons();
        }
    }

    //Ok Btton of not enough cash button is clicked
    public void OkNotEnoughCash()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        //set the enoughcash false
        NotEnoughCashDialouge.SetActive(false);
        ShowButtons();
    }

    //Yes Btton of Buy dialouge is clicked
    public void YesBuyDialouge()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        //Not show Buy Button
        BuyButton.SetActive(false);
        //Show some buttons
        LeftButton.SetActive(true);
        RightButton.SetActive(true);
        //Buydialouge set false
        BuyDialougebox.SetActive(false);
        //Hide price text
        CarPriceText.enabled = false;
        //Set Unlock car status
        PlayerPrefs.SetInt("Car" + index + "Status", 1);

        //Get player cash
        int cash = PlayerPrefs.GetInt("Cash");
        //Deduct car cash with player cash
        cash -= CarPrices[index];
        //Set player cash
        PlayerPrefs.SetInt("Cash", cash);
        //Show cash on text
        CashText.text = cash + string.Empty;
    }

    //No button of Buy dialouge is clicked
    public void NoBuyDialouge()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        //Set Buy dialoge false
        BuyDialougebox.SetActive(false);
        ShowButtons();
    }

    //show buttons
    void ShowButtons()
    {
        // ShowButtons also shows Buy and Locked, since it is only called when returning from a
        // dialog about a locked car.
        BuyButton.SetActive(true);
        Locked.SetActive(true);
        LeftButton.SetActive(true);
        RightButton.SetActive(true);
    }

    //Hide buttons
    void HideButtons()
    {
        BuyButton.SetActive(false);
        Locked.SetActive(false);
        LeftButton.SetActive(false);
        RightButton.SetActive(false);
    }

    //Back button is pressed
    public void BackButtonClicked()
    {
        GameObject.Find("buttonClick").GetComponent<AudioSource>().Play();
        //Loading true
        Loading.SetActive(true);
        //Back to menu
        allScenesHide();
        MainMenuScene.SetActive(true);
        //After some time activate LoadingFalse
        Invoke("LoadingFalse", (.5f));
    }

    /// <summary>
    /// Hides every scene panel, including this car selection one; callers then activate the one to
    /// show.
    /// </summary>
    public void allScenesHide()
    {
        MainMenuScene.SetActive(false);
        LevelSelectionScene.SetActive(false);
        CarSelectionScene.SetActive(false);
    }

    //LoadingFalse function
    void LoadingFalse()
    {
        Loading.SetActive(false);
    }
    public void VideoAdForCash()
    {
        if (Advertisement.IsReady())
        {
            // Reward is granted only in HandleAdResult and only on ShowResult.Finished.
            Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = HandleAdResult });
        }

    }
    /// <summary>
    /// Adds 500 to saved cash, the same as a finished ad in HandleAdResult.
    /// </summary>
    public void cashIncrease()
    {
        print("Player Gain 500 cash");
        int cash = PlayerPrefs.GetInt("Cash");
        cash += 500;
        PlayerPrefs.SetInt("Cash", cash);
        CashText.text = cash + string.Empty;
    }
    private void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            // Each finished ad adds 500; e.g. 300 saved cash becomes 800.
            case ShowResult.Finished:
                print("Player Gain 500 cash");
                int cash = PlayerPrefs.GetInt("Cash");
                cash += 500;
                PlayerPrefs.SetInt("Cash", cash);
                CashText.text = cash + string.Empty;
                break;
            case ShowResult.Skipped:
                print("Player Skip the ad");
                break;
            case ShowResult.Failed:
                print("Failed to launch ad");
                break;
        }
    }


    public void SecondCarVideoFun()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = SecondCarUnlocked });
        }
    }

    private void SecondCarUnlocked(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                print("Ad Finished Second Car");
                // The second car unlocks on the second finished ad in this session; skipped or
                // failed ads do not count.
                secondCar++;
                if (secondCar == 2)
                {
                    print("in False");
                    //Save the Unlocked Player Prefs
                    PlayerPrefs.SetInt("secondCar", 1);
                    //Activate video button false
                    secondCarVideoButton.SetActive(false);

                    //Set Unlock car status
                    PlayerPrefs.SetInt("Car" + index + "Status", 1);
                    //Not show Buy Button
                    BuyButton.SetActive(false);

                    //Show some buttons
                    LeftButton.SetActive(true);
                    RightButton.SetActive(true);

                    //Buydialouge set false
                    BuyDialougebox.SetActive(false);

                    //Hide price text
                    CarPriceText.enabled = false;

                    Locked.SetActive(false);
                }
                break;

            case ShowResult.Skipped:
                print("Player Skip the ad");
                break;

            case ShowResult.Failed:
                print("Failed to launch ad");
                break;
        }
    }


    public void ThirdCarVideoFun()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = ThirdCarUnlocked });
        }
    }

    private void ThirdCarUnlocked(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                print("Ad Finished Second Car");
                thirdCar++;
                // The third car needs three finished ads in this session before it unlocks.
                if (thirdCar == 3)
                {
                    print("in False");
                    //Save the Unlocked Player Prefs
                    PlayerPrefs.SetInt("thirdCar", 1);
                    //Activate video button false
                    thirdCarVideoButton.SetActive(false);

                    //Set Unlock car status
                    PlayerPrefs.SetInt("Car" + index + "Status", 1);
                    //Not show Buy Button
                    BuyButton.SetActive(false);

                    //Show some buttons
                    LeftButton.SetActive(true);
                    RightButton.SetActive(true);

                    //Buydialouge set false
                    BuyDialougebox.SetActive(false);

                    //Hide price text
                    CarPriceText.enabled = false;

                    Locked.SetActive(false);
                }
                break;

            case ShowResult.Skipped:
                print("Player Skip the ad");
                break;

            case ShowResult.Failed:
                print("Failed to launch ad");
                break;
        }
    }
    public void fourthCarVideoFun()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = fourthCarUnlocked });
        }
    }

    private void fourthCarUnlocked(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                print("Ad Finished Second Car");
                fourthCar++;
                // The fourth car also needs three finished ads in this session.
                if (fourthCar == 3)
                {
                    print("in False");
                    //Save the Unlocked Player Prefs
                    PlayerPrefs.SetInt("fourthCar", 1);
                    //Activate video button false
                    fourthCarVideoButton.SetActive(false);

                    //Set Unlock car status
                    PlayerPrefs.SetInt("Car" + index + "Status", 1);
                    //Not show Buy Button
                    BuyButton.SetActive(false);

                    //Show some buttons
                    LeftButton.SetActive(true);
                    RightButton.SetActive(true);

                    //Buydialouge set false
                    BuyDialougebox.SetActive(false);

                    //Hide price text
                    CarPriceText.enabled = false;

                    Locked.SetActive(false);
                }
                break;

            case ShowResult.Skipped:
                print("Player Skip the ad");
                break;

            case ShowResult.Failed:
                print("Failed to launch ad");
                break;
        }
    }

}
