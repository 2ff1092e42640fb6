using UnityEngine;

/// <summary>
/// Sits on the player; checkpoints under checkPointParent are reached in child order, and each one
/// reached activates the next.
/// </summary>
public class checkPointScript : MonoBehaviour
{
    public GameObject checkPointParent;
    int counter;

    // Start is called before the first frame update
    void Start()
    {
        print("Start Counter: " + counter);
        checkPointParent = GameObject.Find("checkPointParent").gameObject;
        // The pointer aims at the first checkpoint at start; the parent needs at least one child.
        FindObjectOfType<SmoothLookAt>().target = checkPointParent.transform.GetChild(counter);
    }

    private void OnTriggerEnter(Collider col)
    {
        print("Out Counter: " + counter);
        if (col.gameObject.CompareTag("checkPoint"))
        {
            //Not active
            col.gameObject.SetActive(false);

            //make counter to get the next checkPoint
            counter++;
            print("In Counter: " + counter);

            //Change the imageTarget
            FindObjectOfType<SmoothLookAt>().target = checkPointParent.transform.GetChild(counter);

            //Activate the next checkpoint
            checkPointParent.transform.GetChild(counter).gameObject.SetActive(true);

        }

        if (col.gameObject.CompareTag("finalPoint"))
        {
            //Not active
            col.gameObject.SetActive(false);
            FindObjectOfType<SmoothLookAt>().target = null;
            print("In Counter: " + counter);
            FindObjectOfType<gamePlayScript>().CompleteImage();
        }
    }
}
