/*
 * Runs the example from start to finish. It registers the scenes and level prefabs, loads the
 * menu, runs a second of frames and prints the state. It then calls vaomap on the menu instance,
 * runs another second and prints again. Report lists the open panels while build index 0 is
 * active, and the level and ball otherwise.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Starts the game in the example host: the menu, a tap on Play, then what the play scene shows.</summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        // This only queues the load: the host builds the scene at the end of the first frame that
        // Run executes.
        SceneManager.LoadScene("menu");
        Host.Run(1);
        Report();
        gamemenu.instance.vaomap();
        Host.Run(1);
        Report();
    }

    static void Report()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"== scene \"{scene.name}\" (build index {scene.buildIndex})");
        if (scene.buildIndex == 0)
        {
            var panels = new[] { "panelmap", "panelleve", "panellevel48", "panelleve3", "panelleve4", "panelplayer", "panelshop", "panelnhanqua" };
            var open = panels.Where(p => ((GameObject)typeof(gamemenu).GetField(p).GetValue(gamemenu.instance)).activeSelf);
            Console.WriteLine("panels open: " + (open.Any() ? string.Join(", ", open) : "none (main menu)"));
        }
        else
        {
            GameObject ball = GameObject.FindWithTag("player");
            Console.WriteLine($"level loaded: {Loadmap.instance._map.name} (level {Loadmap.curren}), ball at {ball.transform.position}");
        }
        Console.WriteLine("coins: " + PlayerPrefs.GetInt("tienvang"));
    }
}
