/*
 * Drives one trigger object in a level; the same component sits on many objects, and the object's
 * own tag picks what OnTriggerEnter does. Most branches react to a collider tagged Player, a few
 * react to one tagged Finish, and most deactivate the trigger so it fires once. A typical branch
 * fades the screen, hides the controls with Controls_Off and swaps the player for a dummy or a
 * bicycle. After a delay it calls GameComp, which ends in gamePlayScript.CompleteImage; the Fail
 * tag calls FailedImage instead. Steps are chained with Invoke, so every delay runs on scaled
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class generalScript : MonoBehaviour {

    //GameObjects
    public GameObject Player, Player_Cam, Map_Camera, Player_Controls;
    public GameObject DummyPlayer, DummyPlayer_Cam;

    //ScriptsAccess
    public fadingScript Fading;
    public gamePlayScript GamePlayScript;

    //GamePlay objects
    public GameObject warningImage, bicycleControls, bicycle, bicycleManager, checkPoint2, recordPlayer;
    /// <summary>
    /// Update fades these materials in once their flag is set. paintCheckPoint sets isPaint1, and
    /// isPaint2 follows 1.5 s later.
    /// </summary>
    public Material paint1, paint2;
    private bool isPaint1, isPaint2;
    Animator anim;

    void Start()
    {
        // These references are looked up at start, replacing whatever the Inspector held; the
        // controls object is the one tagged GP.
        Fading = FindObjectOfType<fadingScript>();
        GamePlayScript = FindObjectOfType<gamePlayScript>();
        anim = Player.GetComponent<Animator>();
        Player_Controls = GameObject.FindWithTag("GP");
    }

    void Update()
    {
        if (isPaint1)
        {
            Color c = paint1.color;
            // Alpha rises by 0.1 per second of scaled time, so from 0 it reaches 1 after 10
            // seconds. The material asset itself is changed, so every renderer sharing it fades
            // too.
            c.a = c.a + 0.1f * Time.deltaTime;
            paint1.color = c;

        }

        if (isPaint2)
        {
            Color d = paint2.color;
            d.a = d.a + 0.1f * Time.deltaTime;
            paint2.color = d;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        //if touches the object of bookPoint (objective)
        if (this.gameObject.CompareTag("bookPoint")) // complete book Script inPoint
        {
            if (col.gameObject.CompareTag("Player"))
            {
                Controls_Off();
                GamePlayScript.CompleteImage();
                print("inProfessorhouse");
                gameObject.SetActive(false);
            }
        }


        if (this.gameObject.CompareTag("puncture")) //Tyre PUncture Script
        {
            if (col.gameObject.CompareTag("Player"))
            {
                DummyPlayer_Cam.SetActive(true);
                Player_Cam.SetActive(false);
                Player_Controls.SetActive(false);
                Player.SetActive(false);
                DummyPlayer.SetActive(true);
                print("inPuncture");
                gameObject.SetActive(false);
                // The dummy player and its camera stand in for the real player, and the level
                // completes 5 seconds later.
                Invoke("GameComp", 5);
            }
        }


        if (this.gameObject.CompareTag("inStore"))  // BYu Clothes script InPoint
        {
            if (col.gameObject.CompareTag("Player"))
            {
                Controls_Off();
                print("inStore");
                Fading.Fade_Out_Instance();
                Invoke("GameComp", 2);
                gameObject.SetActive(false);

            }
        }

        if (this.gameObject.CompareTag("warning"))
        {
            if (col.gameObject.CompareTag("Player"))
            {
                warningImage.SetActive(true);
                warningImage.transform.GetChild(0).GetComponent<Text>().text = "Avoid RED area to get caught";
                warningImage.GetComponent<Animator>().SetBool("warningShow", true);
                warningImage.GetComponent<Animator>().SetBool("warningHide", false);
                // This branch leaves the trigger active, so the warning shows again on each entry
                // and hides 2.5 s later.
                Invoke("warningfalse", 2.5f);
            }

        }


        if (this.gameObject.CompareTag("BMXpoint"))  //bycicle script InPoint
        {
            if (col.gameObject.CompareTag("Player"))
            {
                print("Bmx point");
                Fading.Fade_Out_Instance();
                Controls_Off();
                Invoke("bicycleControlsOn", 1f);
                bicycleManager.gameObject.SetActive(true);
                bicycle.gameObject.SetActive(true);
                // The distance checker is pointed at the bicycle so it follows the bicycle rather
                // than the walking player. The BMXpoint1 branch below does the same setup without
                // this step.
                FindObjectOfType<checkDistanceScript>().player = bicycle.transform;
                checkPoint2.SetActive(true);
                gameObject.SetActive(false);

            }
        }



        if (this.gameObject.CompareTag("plantPoint"))  //inpoint
        {
            if (col.gameObject.CompareTag("Player"))
            {
                Fading.Fade_Out_Instance();
                Controls_Off();
                Invoke("plantCheckPoint", 1f);
                gameObject.SetActive(false);
            }
        }

        if (this.gameObject.CompareTag("paintPoint"))  //inpoint
        {
            if (col.gameObject.CompareTag("Player"))
            {
                Fading.Fade_Out_Instance();
                Controls_Off();
                Invoke("paintCheckPoint", 1f);
                print("paintCol");
                // Only the first child is hidden, and the trigger itself stays active. From here
                // the level completes after 1 + 1.5 + 7 = 9.5 seconds, through paintCheckPoint and
                // secondPainttrue.
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        // Two branches share the finalPoint tag. A Finish collider also turns the bicycle controls
        // off, while a Player collider only hides the walking controls; both complete the level 1
        // s later.
        if (this.gameObject.CompareTag("finalPoint"))
        {
            if (col.gameObject.CompareTag("Finish"))  //finalpoint of sybrBMX script
            {
                gameObject.SetActive(false);
                Controls_Off();
                bicycleControls.SetActive(false);
                Invoke("GameComp", 1f);
            }
        }

        if (this.gameObject.CompareTag("finalPoint"))
        {
            if (col.gameObject.CompareTag("Player")) //sKick BMX script finalPoint
            {
                Controls_Off();
                Invoke("GameComp", 1f);
                gameObject.SetActive(false);
            }
        }

        if (this.gameObject.CompareTag("BMXpoint1"))
        {
            if (col.gameObject.CompareTag("Player"))  //BMX script InPoint
            {
                Fading.Fade_Out_Instance();
                Controls_Off();
                bicycleManager.gameObject.SetActive(true);
                bicycle.gameObject.SetActive(true);
                Invoke("bicycleControlsOn1", 1f);
                checkPoint2.SetActive(true);
                gameObject.SetActive(false);
            }
        }

        if (this.gameObject.CompareTag("finalPoint1"))
        {
            if (col.gameObject.CompareTag("Finish"))  //finalpoint of BMX script
            {
                Controls_Off();
                Fading.Fade_Out_Instance();
                // WashingBMX runs once the fade has had a second and completes the level 7 s after
                // that, 8 s from this trigger.
                Invoke("WashingBMX", 1f);
                gameObject.SetActive(false);
            }
        }

        if (this.gameObject.CompareTag("recorderPoint"))  //recordor script inpoint
        {
            if (col.gameObject.CompareTag("Player"))
            {

                Fading.Fade_Out_Instance();
                // Position and rotation are saved before the animator controller is replaced and
                // written back afterwards, so the player ends where it stood.
                Vector3 playerPostion = Player.transform.position;
                Quaternion playerRotation = Player.transform.rotation;
                // A copy of the controller loaded from Resources is instantiated and assigned, so
                // the loaded asset itself is not the one in use.
                anim.runtimeAnimatorController = Instantiate(Resources.Load("ThirdPersonAnimatorController 4", typeof(RuntimeAnimatorController))) as RuntimeAnimatorController;
                recordPlayer.SetActive(true);
                Player.transform.position = playerPostion;
                Player.transform.rotation = playerRotation;              
                checkPoint2.SetActive(true);
                gameObject.SetActive(false);
            }
        }

        // A fail area is not deactivated, so entering it again calls FailedImage again, which then
        // does nothing.
        if (this.gameObject.CompareTag("Fail"))  //fail area
        {
            if (col.gameObject.CompareTag("Player"))
            {
                Controls_Off();
                GamePlayScript.FailedImage();
                print("inStoreFail");
            }
        }
    }

    // wake up 
    public void wakeUpButtonClicked()
    {
        Fading.Fade_Out_Instance();
        // One second after the fade starts, WakeUpInvoke restores the real player, the cameras and
        // the controls. It then asks levelhandlerScript to show the guide image.
        Invoke("WakeUpInvoke", 1);
    }

    void WakeUpInvoke()
    {
        DummyPlayer.SetActive(false);
        Player_Cam.SetActive(true);
        Map_Camera.gameObject.SetActive(true);
        DummyPlayer_Cam.SetActive(false);
        Player.SetActive(true);
        Player_Controls.gameObject.SetActive(true);
        Player_Controls.transform.localScale = new Vector3(1, 1, 1);
        FindObjectOfType<levelhandlerScript>().dressSelectButtonActive();
    }

    //controls functions
    public void ControlsOnClicked()
    {
        // The controls return half a second after the click.
        Invoke("Controls_On", 0.5f);
    }

    public void Controls_On()
    {
        print("Cotrols active");
        Player_Controls.gameObject.SetActive(true);
        Player_Controls.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// The controls are hidden by scaling them to zero while they stay active. Controls_On and
    /// WakeUpInvoke undo this by reactivating them and setting the scale back to 1.
    /// </summary>
    public void Controls_Off()
    {
        Player_Controls.transform.localScale = new Vector3(0, 0, 0);
    }

//Other functions

    void bicycleControlsOn()
    {      
            bicycleControls.SetActive(true);
            // This also points the distance checker's alarm at the object named alarmingImage1,
            // the step bicycleControlsOn1 leaves out.
            FindObjectOfType<checkDistanceScript>().alarmingImage = GameObject.Find("alarmingImage1").gameObject.GetComponent<Image>();
         
            Player.SetActive(false);
            // The bicycle is moved to the object named biCyclePoint, and the view switches from
            // Player_Cam to DummyPlayer_Cam.
            bicycle.transform.position = GameObject.Find("biCyclePoint").gameObject.transform.position;
            DummyPlayer_Cam.SetActive(true);
            Player_Cam.SetActive(false);
        
    }

    void bicycleControlsOn1()
    {
            bicycleControls.SetActive(true);         
            Player.SetActive(false);
            bicycle.transform.position = GameObject.Find("biCyclePoint").gameObject.transform.position;
            DummyPlayer_Cam.SetActive(true);
            Player_Cam.SetActive(false);
       
    }
    void bicycleControlsOff()
    {
        bicycleControls.SetActive(false);
    }

    void punctureAnimFalse()
    {
        // Clears the puncture animator flag on the first object tagged Player, then hides the
        // controls and completes the level at once.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("puncture", false);
        Controls_Off();
        GamePlayScript.CompleteImage();
    }


    /// <summary>
    /// The success paths end here; CompleteImage ignores the call if the level has already failed
    /// or completed.
    /// </summary>
    void GameComp()
    {
        GamePlayScript.CompleteImage();
    }

    void warningfalse()
    {
        // The hide flags are the reverse of the show ones; the object is then turned off.
        warningImage.GetComponent<Animator>().SetBool("warningShow", false);
        warningImage.GetComponent<Animator>().SetBool("warningHide", true);
        warningImage.SetActive(false);
    }

    void plantCheckPoint()
    {
        Player.SetActive(false);
        DummyPlayer.SetActive(true);
        DummyPlayer_Cam.SetActive(true);
        Player_Cam.SetActive(false);
        // For the plant trigger, the level completes 1 + 5 = 6 seconds after entry.
        Invoke("GameComp", 5);
    }

    void paintCheckPoint()
    {
        print("paintFun");
        Player.SetActive(false);
        DummyPlayer.SetActive(true);
        DummyPlayer_Cam.SetActive(true);
        Player_Cam.SetActive(false);
        isPaint1 = true;
        print("paintFun" + isPaint1);
        Invoke("secondPainttrue", 1.5f);
    }

    void secondPainttrue()
    {
        isPaint2 = true;
        Invoke("GameComp", 7);
    }

    void WashingBMX()
    {
        Player.SetActive(false);
        // The camera's vehicle controller is disabled before the camera is placed at the pose of
        // the object named washingPoint.
        DummyPlayer_Cam.GetComponent<EVP.VehicleCameraController>().enabled = false;
        DummyPlayer_Cam.transform.position = GameObject.Find("washingPoint").gameObject.transform.position;
        DummyPlayer_Cam.transform.rotation = GameObject.Find("washingPoint").gameObject.transform.rotation;
        DummyPlayer.SetActive(true);
        bicycleControls.SetActive(false);
        Invoke("GameComp", 7);
    }
}
