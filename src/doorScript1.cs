/*
 * Opens a double door while the player is inside this trigger and closes it on exit, driving the
 * Animators on this object's first two children with opposite doorOpen and doorClose flags.
 */
using UnityEngine;

public class doorScript1 : MonoBehaviour
{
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
            // Child order matters: children 0 and 1 must each carry an Animator, and any further
            // children are left alone.
            transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("doorOpen", true);
            transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("doorClose", false);

            transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("doorOpen", true);
            transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("doorClose", false);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // Exit mirrors enter, so doorClose becomes true only once the player leaves.
            transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("doorOpen", false);
            transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("doorClose", true);

            transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("doorOpen", false);
            transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("doorClose", true);
        }
    }
}
