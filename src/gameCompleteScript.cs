/*
 * Calls gamePlayScript's CompleteImage when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class gameCompleteScript : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            FindObjectOfType<gamePlayScript>().CompleteImage();
            print("Comp");
        }
    }
}
