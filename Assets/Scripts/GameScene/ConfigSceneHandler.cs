/*
 * Survives scene loads, seeds Unity's random generator from clock ticks, starts loading the menu
 * scene asynchronously, then disables itself.
 */
using UnityEngine;
using System;

public class ConfigSceneHandler : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        Application.LoadLevelAsync("JawDropper_Menu");

        enabled = false;
    }
}
