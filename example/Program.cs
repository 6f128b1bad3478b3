// Example host: does Unity's part for the game script on the stand-ins in stubs/. It builds the
// scene, runs the frames and feeds clicks and keys, from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
    public game level;

    private float timeLeft;

    private float timerDelay;

    public Host(float timeLeft, float timerDelay, int width, int height)
    {
        this.timeLeft = timeLeft;
        this.timerDelay = timerDelay;
        Screen.width = width;
        Screen.height = height;
        Application.loadedLevel = 1;
        Load();
    }

    // Loads the scene as Unity would: a new game with its inspector fields set, then Awake and Start.
    public void Load()
    {
        level = new game();
        level.timeLeft = timeLeft;
        level.timerDelay = timerDelay;
        level.accel = new GameObject("accel");
        level.brake = new GameObject("brake");
        level.brake2 = new GameObject("brake2");
        level.bgtexture = new Texture2D();
        foreach (var field in typeof(game).GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
        {
            field.SetValue(level, new GUIStyle { name = field.Name });
        }
        level.Awake();
        level.Start();
    }

    // Each frame: FixedUpdate, Update and OnGUI; the click and keys last one frame, and a level load
    // rebuilds the scene.
    public void Run(int frames, float length)
    {
        for (int i = 0; i < frames; i++)
        {
            int loads = Application.loads.Count;
            Time.unscaledDeltaTime = length;
            level.FixedUpdate();
            level.Update();
            GUI.drawn.Clear();
            level.OnGUI();
            Input.clickPoint = null;
            Input.keysHeld.Clear();
            if (Application.loads.Count > loads)
            {
                Load();
            }
        }
    }

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        float[] arg = args.Select(float.Parse).Concat(new float[] { 120, 3, 1024, 768 }.Skip(args.Length)).ToArray();
        Host host = new Host(arg[0], arg[1], (int)arg[2], (int)arg[3]);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "", "" }).ToArray();
            try
            {
                switch (word[0])
                {
                    case "run":
                        host.Run(int.Parse(word[1]), word[2] == "" ? 1 : float.Parse(word[2]));
                        break;
                    case "click":
                        Input.clickPoint = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
                        break;
                    case "escape":
                        Input.keysHeld.Add(KeyCode.Escape);
                        break;
                    case "pref":
                        PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
                        break;
                    case "levelcomp":
                        host.level.levelcomp();
                        break;
                    case "nextlevel":
                        host.level.NextLevel();
                        break;
                    default:
                        throw new FormatException();
                }
            }
            catch (FormatException)
            {
                Console.WriteLine("usage: run FRAMES [SECONDS] | click X Y | escape | pref KEY VALUE | levelcomp | nextlevel");
                continue;
            }
            host.Print();
        }
    }

    // What the last frame drew, the active controls, and the level loads and addresses since the
    // last print.
    public void Print()
    {
        foreach (var d in GUI.drawn)
        {
            Console.WriteLine($"{d.kind} \"{d.text}\" at {d.rect.x},{d.rect.y} size {d.rect.width}x{d.rect.height}");
        }
        var controls = new[] { level.accel, level.brake, level.brake2 }.Where(c => c.activeSelf).Select(c => c.name);
        Console.WriteLine("active: " + string.Join(" ", controls));
        Application.loads.ForEach(i => Console.WriteLine("loaded level " + i));
        Application.openedURLs.ForEach(url => Console.WriteLine("opened " + url));
        Application.loads.Clear();
        Application.openedURLs.Clear();
    }
}
