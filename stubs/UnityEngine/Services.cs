// A stand-in for the Unity engine: time, input, settings, the camera, rendering, animation and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime { get; internal set; }
    /// <summary>
    /// Fixed and read-only, where Unity's can be set; 0.02 is also Unity's default.
    /// </summary>
    public static float fixedDeltaTime => 0.02f;
}

public enum KeyCode
{
    Space = 32
}

public static class Input
{
    public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Gizmos
{
    public static Color color;

    /// <summary>
    /// Draws nothing; Unity draws it in the Scene view.
    /// </summary>
    public static void DrawWireCube(Vector3 center, Vector3 size)
    {
    }
}

public class SerializeField : Attribute
{
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

// Kept as key=value lines in a file in the current folder.
public static class PlayerPrefs
{
    static Dictionary<string, int> Read() => File.Exists(Engine.prefsFile) ? File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? value : defaultValue;

    public static void SetInt(string key, int value)
    {
        var prefs = Read();
        prefs[key] = value;
        File.WriteAllLines(Engine.prefsFile, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Screen
{
    /// <summary>
    /// A fixed 1920 by 1080, whatever the display.
    /// </summary>
    internal const int width = 1920;
    public static int height => 1080;
}

// Orthographic, 5 units from the middle to the top of the screen.
public class Camera : Behaviour
{
    const float size = 5;
    public static Camera main => FindObjectOfType<Camera>();

    public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(Screen.width / 2 + (position.x - transform.position.x) * Screen.height / (2 * size), Screen.height / 2 + (position.y - transform.position.y) * Screen.height / (2 * size), 0);
    internal bool Sees(Vector3 p) => Math.Abs(p.x - transform.position.x) <= size * Screen.width / Screen.height && Math.Abs(p.y - transform.position.y) <= size;
}

public class Material : Object
{
    public Vector2 mainTextureOffset;
}

public class Sprite : Object
{
}

public class Renderer : Behaviour
{
    public Material material = new Material();
    public string sortingLayerName;
    public int sortingOrder;
    internal bool visible;
}

public class MeshRenderer : Renderer
{
}

public class SpriteRenderer : Renderer
{
    public Color color = new Color(1, 1, 1, 1);
}

// Keeps its parameters; there is no state machine behind them.
public class Animator : Behaviour
{
    static readonly List<string> hashes = new();
    readonly SortedDictionary<string, string> values = new();

    public static int StringToHash(string name)
    {
        // Ids count up in order of first use, unlike Unity's hashes of the name.
        if (!hashes.Contains(name))
        {
            hashes.Add(name);
        }
        return hashes.IndexOf(name);
    }

    public void SetTrigger(string name) => values[name] = "trigger";
    public void SetTrigger(int id) => SetTrigger(hashes[id]);
    public void SetBool(string name, bool value) => values[name] = value.ToString();
    public void SetFloat(string name, float value) => values[name] = value.ToString("0.##");
    public override string ToString() => string.Join(" ", values.Select(p => p.Key + "=" + p.Value));
}

public class AudioClip : Object
{
}

// Keeps whether it plays and the clips played once.
public class AudioSource : Behaviour
{
    readonly List<string> shots = new();
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
    public void Pause() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => shots.Add(clip.name);
    public override string ToString() => (isPlaying ? "playing" : "not playing") + string.Concat(shots.Select(s => " played " + s));
}
