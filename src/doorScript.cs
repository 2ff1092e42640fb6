/*
 * Opens a door while the player is inside this trigger and closes it on exit, by setting the
 * doorOpen and doorClose flags on doorAnim's Animator.
 */
using UnityEngine;

public class doorScript : MonoBehaviour
{
    public GameObject doorAnim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // The two flags are always set as a pair, so only one of them is true at a time.
            doorAnim.GetComponent<Animator>().SetBool("doorOpen", true);
            doorAnim.GetComponent<Animator>().SetBool("doorClose", false);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            doorAnim.GetComponent<Animator>().SetBool("doorOpen", false);
            doorAnim.GetComponent<Animator>().SetBool("doorClose", true);
        }
    }
}
