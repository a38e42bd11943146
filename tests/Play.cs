using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test from an empty world in one of the example's scenes and plays typed commands.
public abstract class Play
{
    protected static StringWriter output;

    protected static void Start(string scene, bool handheld = false)
    {
        Host.Reset();
        GameManager.instance = null;
        GameManager.destructionObjectCount = GameManager.destructionobjectCurrent = 0;
        Console.SetOut(output = new StringWriter());
        Host.handheld = handheld;
        Scenes.Register();
        Player.Load(scene);
    }

    // Plays the commands in turn and answers what the last one says.
    protected static string Do(params string[] commands)
    {
        string answer = "";
        foreach (string command in commands)
            answer = Player.Do(command);
        return answer;
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
