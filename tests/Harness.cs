using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as Program.cs does and steps the same player loop, command by command.
/// </summary>
static class Game
{
    static StringWriter output = new StringWriter();

    /// <summary>
    /// Everything printed since the last Start: logs and command answers.
    /// </summary>
    public static string Output { get { return output.ToString(); } }

    public static void Start(bool newProfile = true)
    {
        Console.SetOut(output = new StringWriter());
        Player.Reset();
        if (newProfile) PlayerPrefs.DeleteAll();
        Program.BuildScene();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Command(command);
    }

    /// <summary>
    /// A new profile, and the in-game level loaded with InGameMainWnd open.
    /// </summary>
    public static void ToMainWindow()
    {
        Start();
        Run("frames 3");
    }

    /// <summary>
    /// The in-game level with the round running.
    /// </summary>
    public static void ToRound()
    {
        ToMainWindow();
        Run("click AnchorCenter/ButtonStart", "frames 1");
    }

    public static string Show(string name = "")
    {
        return Player.Show(name.Length == 0 ? Player.uiRoot : GameObject.Find(name));
    }

    public static T Get<T>(object target, string field)
    {
        return (T)Find(target, field).GetValue(target is Type ? null : target);
    }

    public static void Set(object target, string field, object value)
    {
        Find(target, field).SetValue(target is Type ? null : target, value);
    }

    static FieldInfo Find(object target, string field)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, all);
            if (f != null) return f;
        }
        throw new MissingFieldException(field);
    }
}
