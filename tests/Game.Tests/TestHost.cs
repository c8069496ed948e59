using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh save folder, for each test.</summary>
public static class TestHost
{
    public static void Boot(string save = null)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        SigleManger<EventManager>.instatnce.ClearEvent();
        SigleManger<PoolManager>.instatnce.ClearPool();
        Application.persistentDataPath = save ?? Directory.CreateTempSubdirectory("game").FullName;
        Scenes.Start();
    }

    /// <summary>Runs host commands, one a line, as typed at the host.</summary>
    public static void Run(params string[] lines)
    {
        foreach (var l in lines) Program.Run(l);
    }

    /// <summary>Reads a field, public or not.</summary>
    public static object Get(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
