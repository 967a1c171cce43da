using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game through the host in a data folder of the test's own and types lines into it.</summary>
public abstract class Play : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "skigame-" + Guid.NewGuid());

    // The game's static fields as the process began, before any test ran the game.
    static readonly (FieldInfo, object)[] Pristine = typeof(AllManage).Assembly.GetTypes()
        .Where(t => !t.Name.StartsWith("<"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    string SavePath => Path.Combine(dir, "Json.json");

    /// <summary>A fresh launch: the game's statics as a new process has them, then scene 0 and its first frame.</summary>
    protected void Boot(string strategy = null)
    {
        foreach (var (field, value) in Pristine)
            field.SetValue(null, value is Array a ? a.Clone() : value is ICollection ? Activator.CreateInstance(value.GetType(), value) : value);
        Application.persistentDataPath = dir;
        Host.Boot(strategy);
    }

    /// <summary>A later launch, with the save the game wrote changed first.</summary>
    protected void Reboot(Action<Save> change, string strategy = null)
    {
        var save = Saved();
        change(save);
        File.WriteAllText(SavePath, JsonMapper.ToJson(save));
        Boot(strategy);
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines)
            Host.Do(line);
    }

    protected Save Saved() => JsonMapper.ToObject<Save>(File.ReadAllText(SavePath));

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => Find(name).GetComponent<Text>().text;

    public void Dispose()
    {
        Directory.Delete(dir, true);
        Assert.Equal(0, Engine.errors);
    }
}
