/*
 * Loads the scene named by GetLevelName once, on the first Update; the isLoaded flag keeps later
 * frames from starting the load again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTest : MonoBehaviour
{
    private bool isLoaded;

    public LoadTest()
    {
    }

    private string GetLevelName()
    {
        return "Monotone";
    }

    private void Update()
    {
        if (isLoaded)
        {
            return;
        }
        isLoaded = true;
        LoadLevel();
    }

    public void LoadLevel()
    {
        StartCoroutine(LevelCoroutine(GetLevelName()));
    }

    private IEnumerator LevelCoroutine(string levelName)
    {
        // Single mode replaces the open scenes, and allowing activation lets the new scene switch
        // in as soon as loading finishes.
        var async = SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Single);
        async.allowSceneActivation = true;
        while (!async.isDone)
        {
            yield return null;
        }
        yield return async;
    }
}
