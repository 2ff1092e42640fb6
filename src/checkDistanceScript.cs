/*
 * Steers a pursuing character by its whole-number distance to the player: beyond 15 it walks with
 * a green alarm image, from 10 to 15 the image turns yellow, from 4 to 9 it turns red and the
 * character leaves its spline path to chase by NavMesh agent, and under 2 it idles and reports
 * failure to gamePlayScript. Update refreshes the distance before testing these bands.
 */
using UnityEngine;
using UnityEngine.UI;
using SWS;
using UnityEngine.AI;

public class checkDistanceScript : MonoBehaviour
{
    public Transform player;
    int currentDistance;
    public Image alarmingImage;
    Animator anim;
    bool isFail;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Starts true and is cleared after the first failure report, so FailedImage is called only
        // once.
        isFail = true;
    }

    // Update is called once per frame
    void Update()
    {
        detectionPlayer();
        if (currentDistance > 15)
        {
            alarmingImage.color = Color.green;
            anim.SetBool("walk", true);
            anim.SetBool("run", false);
            anim.SetBool("idle", false);
        }
        else if (15 >= currentDistance && currentDistance >= 10)
        {
            alarmingImage.color = Color.yellow;
        }
        else if (10 > currentDistance && currentDistance >3)
        {
            alarmingImage.color = Color.red;
            //Stop splinemove
            GetComponent<splineMove>().Stop();
            GetComponent<splineMove>().enabled = false;
            //Run to chase player navmesh agent
            GetComponent<NavMeshAgent>().destination = player.position;
            anim.SetBool("walk", false);
            anim.SetBool("run", true);
            anim.SetBool("idle", false);
        }
        else if (currentDistance < 2 && isFail)
        {
            // Rounded distances of 2 and 3 match no band, so colour and animation stay as they
            // were.
            anim.SetBool("walk", false);
            anim.SetBool("run", false);
            anim.SetBool("idle", true);
            FindObjectOfType<gamePlayScript>().FailedImage();
            print("isFail "+isFail);
            isFail = false;
        }
    }
    //Distance calculation function
    void detectionPlayer()
    {
        if (player)
        {
            float relativeDistance = Vector3.Distance(player.position, transform.position);
            // Rounding puts 15.4 in the yellow band as 15 and 15.6 in the green band as 16.
            currentDistance = Mathf.RoundToInt(relativeDistance);
        }
    }
}
