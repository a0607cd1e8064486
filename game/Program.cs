// The start: does the host's part for the Unity stand-in in stubs/UnityEngine. It sets the three
// scenes up as their scene files would hold them and runs frames from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        ["MainMenu"] = MainMenuScene,
        ["Game"] = GameScene,
        ["EndMenu"] = () => new GameObject("EndMenu").AddComponent<EndMenu>(),
    };

    // One command a line: N runs N frames; Space, DownArrow or Escape runs a frame with that key
    // pressed; any other line runs a frame that clicks the button with that label.
    public static void Main()
    {
        Load("MainMenu");
        string shown = "";
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (int.TryParse(line, out int frames))
                for (int f = 0; f < frames && !Application.hasQuit; f++)
                    Frame();
            else if (Enum.TryParse(line, out KeyCode key))
                Frame(key);
            else
                Frame(KeyCode.None, line);
            string screen = string.Join("\n", GUI.screen.Select(s => s.Replace("\n", " | ")));
            if (screen != shown)
                Console.WriteLine("--\n" + (shown = screen));
        }
    }

    public static void Frame(KeyCode key = KeyCode.None, string click = null)
    {
        Input.keyDown = key;
        GUI.clicked = click;
        GUI.screen.Clear();
        MonoBehaviour[] live = Behaviours();
        foreach (MonoBehaviour b in live.Where(b => !b.started))
        {
            b.started = true;
            b.SendMessage("Start");
        }
        foreach (MonoBehaviour b in live)
            b.SendMessage("Update");
        foreach (MonoBehaviour b in live)
            b.SendMessage("OnGUI");
        Time.time += Time.deltaTime;
        Object.EndFrame();
        if (SceneManager.next != null)
            Load(SceneManager.next);
    }

    // Every object is destroyed, the scene is set up, then its behaviours get Awake.
    public static void Load(string name)
    {
        SceneManager.next = null;
        foreach (GameObject go in Object.scene.ToArray())
            Object.Destroy(go);
        Object.EndFrame();
        scenes[name]();
        foreach (MonoBehaviour b in Behaviours())
            b.SendMessage("Awake");
    }

    static MonoBehaviour[] Behaviours()
    {
        return Object.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
    }

    static void MainMenuScene()
    {
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.gameName = "Two Lane Ninja";
        menu.sceneName = "Game";
    }

    static void GameScene()
    {
        GameObject particle = Prefab("Particle");
        GameObject beat = Prefab("Obstacle");
        beat.AddComponent<Collider>();
        beat.AddComponent<Obstacle>().particle = particle;

        SongPlayer player = new GameObject("SongPlayer").AddComponent<SongPlayer>();
        player.beatPrefab = beat;
        player.sourceBack = Sound("Back music", player);
        player.sourceFront = Sound("Front music", player);
        player.sourceMiss = Sound("Miss sound", player);
        player.sourceHit = Sound("Hit sound", player);
        player.sourceBack.Play();
        player.sourceFront.Play();
        player.melodyVolumeFull = 1f;
        player.melodyVolumeLow = 0.3f;

        GameObject ninja = new GameObject("Ninja");
        ninja.transform.position = new Vector3(-1.2f, -1.5f, -2f);
        ninja.AddComponent<Animator>();
        Ninja n = ninja.AddComponent<Ninja>();
        n.slashGO = new GameObject("Slash");
        n.slashGO.transform.parent = ninja.transform;
        n.wooshSound = Sound("Woosh", n);

        new GameObject("ScoreSystem").AddComponent<ScoreSystem>();
    }

    // A prefab is kept out of the scene: neither updated nor hit, only its instances.
    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        Object.scene.Remove(go);
        return go;
    }

    static AudioSource Sound(string name, Component owner)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = owner.transform;
        return go.AddComponent<AudioSource>();
    }
}
