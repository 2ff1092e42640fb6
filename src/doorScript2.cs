/*
 * Works like the double-door trigger but uses the doors assigned in door1 and door2 rather than
 * children; the player entering opens both doors and leaving closes both.
 */
using UnityEngine;

public class doorScript2 : MonoBehaviour
{
    public GameObject door1;
    public GameObject door2;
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
            // Each door gets opposite doorOpen and doorClose values, so neither Animator sees both
            // true.
            door1.GetComponent<Animator>().SetBool("doorOpen", true);
            door1.GetComponent<Animator>().SetBool("doorClose", false);

            door2.GetComponent<Animator>().SetBool("doorOpen", true);
            door2.GetComponent<Animator>().SetBool("doorClose", false);

        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            door1.GetComponent<Animator>().SetBool("doorOpen", false);
            door1.GetComponent<Animator>().SetBool("doorClose", true);

            door2.GetComponent<Animator>().SetBool("doorOpen", false);
            door2.GetComponent<Animator>().SetBool("doorClose", true);
        }
    }
}
