/*
 * Turns on the one level object for this scene and moves Vehicles to that level's start point. It
 * uses the zero-based index the menus store in levelNoforGamePlay, while test mode uses the
 * one-based TestModelevelNo.
 */
using UnityEngine;

public class levelManager : MonoBehaviour {

    public static int levelNo;
    public static int levelNoforGamePlay;
    
    public bool testMode;
    public int TestModelevelNo;

    public GameObject[] Levels;
    public GameObject[] levelPos;

    public GameObject Vehicles;

    void Awake()
    {
        // This value will be setted in the Levels Selection Script.

        levelNo = PlayerPrefs.GetInt("CurrentLevel", 1);
        // The final levelNo is levelNoforGamePlay, so index 0 selects the first level.
        levelNo = levelNoforGamePlay;

        foreach (GameObject l in Levels)
        {
            l.SetActive(false);
        }
        if(testMode)
        {
            Levels[TestModelevelNo - 1].SetActive(true);
            print("in test mode");
            Vehicles.transform.position = levelPos[TestModelevelNo - 1].transform.position;
        }
        else
        {
            print("in Play mode");
            Levels[levelNo].SetActive(true);
            Vehicles.transform.position = levelPos[levelNo].transform.position;

        }
    }

}
