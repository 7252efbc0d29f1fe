using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, with its own data folder for PlayerPrefs and the
/// statics of playerStats back at their first values.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string data = Directory.CreateTempSubdirectory("game-test-").FullName;
    static readonly (FieldInfo field, object value)[] firstStats = typeof(playerStats).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(f => !f.IsInitOnly).Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToArray();

    protected GameTest()
    {
        Application.persistentDataPath = data;
        Restart();
    }

    /// <summary>A fresh start of the program: only what was saved comes back.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        foreach (var (field, value) in firstStats) field.SetValue(null, value is Array a ? a.Clone() : value);
        UnityPurchasing.storePays = false;
        Social.serviceAnswers = false;
        Input.SetAxis("Vertical", 0);
        Host.Start();
        Debug.messages.Clear();
    }

    /// <summary>Runs the commands and returns the screen after the last one.</summary>
    protected static string Do(params string[] commands) => commands.Select(Host.Execute).ToArray().Last();

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(0.04f);
    }

    protected static GameObject Obj(string name) => GameObject.Find(name);
    protected static string Text(string name) => Obj(name)?.GetComponent<Text>().text;
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static bool Shown(string name) => Obj(name) != null;
    protected static int Moving(string tag) => GameObject.FindGameObjectsWithTag(tag).Count(b => b.GetComponent<Rigidbody2D>().velocity.magnitude > 0);

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(data, true);
    }
}
