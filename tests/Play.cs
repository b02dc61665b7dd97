using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a fresh app run in the example's scenes and plays it as a player would.</summary>
public static class Play
{
    /// <summary>Empties the world and the game's statics, sets the saved prefs, and loads the scene.</summary>
    public static void Start(string scene = "menu", Action before = null)
    {
        Host.Reset();
        var statics = typeof(gamemenu).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericParameter);
        foreach (FieldInfo f in statics) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Scenes.Register();
        before?.Invoke();
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>Starts the play scene at a level.</summary>
    public static void Level(int level = 1, Action before = null) => Start("Hardestgame", () =>
    {
        Loadmap.curren = level;
        before?.Invoke();
    });

    public static GameObject Ball => GameObject.FindWithTag("player");

    public static Touch Finger(Vector2 world, TouchPhase phase) =>
        new Touch { position = new Vector2(world.x * 192 + 540, world.y * 192 + 960), phase = phase };

    /// <summary>Puts a finger on the ball and drags it through the points, a tenth of a unit each frame.</summary>
    public static void Drag(params Vector2[] points)
    {
        Vector2 at = Ball.transform.position;
        Host.SetTouches(Finger(at, TouchPhase.Began));
        Host.Frame();
        foreach (Vector2 to in points)
        {
            Vector2 from = at;
            int steps = Math.Max(1, (int)((to - from).magnitude * 10));
            for (int i = 1; i <= steps; i++)
            {
                at = from + (to - from) * ((float)i / steps);
                Host.SetTouches(Finger(at, TouchPhase.Moved));
                Host.Frame();
            }
        }
        Host.SetTouches();
        Host.Frame();
    }

    /// <summary>Drags the ball up the free lane into the goal and waits for the win panel.</summary>
    public static void Win()
    {
        Drag(new Vector2(-0.5f, -4), new Vector2(-0.5f, 3.8f));
        Host.Run(1.1f);
    }

    /// <summary>A part of the loaded level, by name.</summary>
    public static Transform Part(string name)
    {
        Transform map = Loadmap.instance._map.transform;
        return Enumerable.Range(0, map.childCount).Select(map.GetChild).First(t => t.name == name);
    }

    public static Scene Scene => SceneManager.GetActiveScene();
}
