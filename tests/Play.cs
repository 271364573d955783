/*
 * Test helpers that reset the engine, register the scenes and step them frame by frame, finding
 * objects by name. Begin must come first; Shop calls it itself, while Title and Slots depend on an
 * earlier one.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the player's scenes on prefs and saves in a folder of the test's own.
/// </summary>
public static class Play
{
    public static void Begin(PlatFormSwitch.platform platform = PlatFormSwitch.platform.desktop)
    {
        Engine.Reset();
        // Prefs reload whenever this path changes, so a fresh folder per call keeps each test's
        // prefs and saves apart.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8");
        Scenes.Platform = platform;
        Scenes.Register();
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene only marks the scene pending; this frame loads it at its end.
        Engine.Frame();
    }

    public static StartControl Title()
    {
        Load("Start");
        Engine.Run(3);
        return StartControl.instance;
    }

    public static SlotChoose Slots()
    {
        Title().StartButton();
        return Get<SlotChoose>("Slots");
    }

    public static MainControl Shop(string save = "{}", PlatFormSwitch.platform platform = PlatFormSwitch.platform.desktop)
    {
        Begin(platform);
        Save(0, save);
        Load("AF");
        // The load enabled the scene's scripts; this second frame runs their Start and first
        // Update.
        Engine.Frame();
        return AF.MC;
    }

    public static string SavePath(int slot)
    {
        return Path.Combine(Application.persistentDataPath, "save" + slot + ".json");
    }

    public static void Save(int slot, string json)
    {
        File.WriteAllText(SavePath(slot), json);
    }

    public static GameObject Obj(string name)
    {
        // Unlike GameObject.Find, inactive objects are found too; no match gives null.
        return Engine.objects.Find(g => g.name == name);
    }

    public static T Get<T>(string name)
    {
        return Obj(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static bool Shown(string name)
    {
        GameObject g = Obj(name);
        return g != null && g.activeInHierarchy;
    }
}
