/*
 * Calls gamePlayScript's FailedImage when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class gameFailScript : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            FindObjectOfType<gamePlayScript>().FailedImage();
        }
    }
}
