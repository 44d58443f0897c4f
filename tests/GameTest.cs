using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game from an empty world, as the host does, and reads what it prints.</summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Clear();
        typeof(LTUIInterface).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Console.SetOut(output);
    }

    protected static GameObject Panel(string name)
    {
        return LTUIManager.instance.GetPanel(name);
    }

    protected static Transform Child(GameObject go, string path)
    {
        return go.transform.FindChild(path);
    }

    protected static string Label(GameObject go, string path)
    {
        return Child(go, path).GetComponent<UILabel>().text;
    }

    /// <summary>A Java reply, sent to the AldeniaManager object as the Java side does.</summary>
    protected static void Reply(string method, string text)
    {
        GameObject.Find("AldeniaManager").SendMessage(method, text);
    }

    protected static bool Called(string call)
    {
        return AndroidJavaObject.calls.Any(c => c.EndsWith(call));
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }
}
