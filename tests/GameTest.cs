/*
 * Base class for every test class here. It resets process-wide state, opens the game through Host,
 * offers lookups by object name and counts printed lines. PlayerPrefs, Time.timeScale,
 * Advertisement.result, the console and the scene's object list are all shared by the process. For
 * that reason parallel runs are turned off, and each constructor resets this state before opening
 * the game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test opens the Start scene as the host does, with cleared PlayerPrefs, and drives it with host commands.</summary>
public abstract class GameTest
{
    /// <summary>
    /// Collects everything written to Console. Printed anchors each pattern to whole lines and
    /// allows an optional carriage return before the line end. For example, "Fail" matches the line
    /// "Fail\r" but not the line "Failed".
    /// </summary>
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        // Ads finish by default; tests set Skipped, Failed or null to take the other paths.
        Advertisement.result = ShowResult.Finished;
        Time.timeScale = 1;
        // The console is redirected before Host.Open, so lines printed while the game opens are
        // counted too.
        Console.SetOut(output);
        Host.Open();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    /// <summary>
    /// Level buttons are zero-based, so Play(3) clicks button 2 and then waits 0.55 s for the load.
    /// </summary>
    protected static void Play(int level) =>
        Do("click LevelSelectionScene.SetActive true", $"click levelSelectionScript.LevelButtonClicked {level - 1}", "wait 0.55");

    /// <summary>
    /// Obj returns the first object with that name, or null. Shown turns a missing object into
    /// false, while TextOf, Param and Position would throw on it.
    /// </summary>
    protected static GameObject Obj(string name) => SceneManager.objects.FirstOrDefault(g => g.name == name);
    protected static bool Shown(string name) => Obj(name)?.activeInHierarchy == true;
    protected static string TextOf(string name) => Obj(name).GetComponent<Text>().text;
    protected static object Param(string name, string parameter) => Obj(name).GetComponent<Animator>().parameters.GetValueOrDefault(parameter);
    protected static Vector3 Position(string name) => Obj(name).transform.position;
    /// <summary>
    /// The controls count as hidden when their x scale is zero, not when they are inactive.
    /// </summary>
    protected static bool ControlsHidden => Obj("Controls").transform.localScale.x == 0;

    /// <summary>How many lines of the output are exactly this one.</summary>
    protected int Printed(string line) => Regex.Matches(output.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
}
