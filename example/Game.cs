// The host's part (Unity's in the real game): builds the scenes, runs a frame a line, prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host for the example: reads standard input a line per frame, applies its words as button clicks
/// and held keys, steps the engine and prints one summary line.
/// </summary>
public static class Game
{
    // The scene's buttons; other words of a line are held keys.
    public static Dictionary<string, Action> buttons = new();
    /// <summary>
    /// Frames run since start; loading a scene does not reset it, so the printed count keeps rising
    /// across restarts.
    /// </summary>
    static int frame;

    public static void Main()
    {
        // Must be set before the first LoadScene, which calls the builder straight away.
        SceneManager.builder = Build;
        SceneManager.LoadScene("menu");
        // Stops at end of input or once something calls Application.Quit.
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Frame(line));
    }

    public static string Frame(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Clicks come before Engine.Frame, so a button that loads a scene has that scene built and
        // stepped in this same frame. A later word on the line is looked up in the new scene's
        // buttons, since Build refills the dictionary.
        foreach (var w in words) if (buttons.TryGetValue(w, out var click)) click();
        // Every word, button names included, is a held key for this frame; GetKeyDown compares it
        // against the previous frame's set.
        Input.keys = words.ToHashSet();
        Engine.Frame();
        // Texts on inactive objects, such as the hidden panels, are left out.
        var texts = SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Text>()).Select(t => t.text);
        // The menu has neither player nor ground, so both slots print empty there; the ground part
        // shows the state of its first Animator.
        return $"{++frame} {SceneManager.GetActiveScene().name} player {Find("player")?.transform.position} ground "
            + $"{Find("ground")?.components.OfType<Animator>().First().state} | {string.Join(" | ", texts)}";
    }

    public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name);

    static GameObject Make(string name, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(0, y, z);
        SceneManager.objects.Add(o);
        return o;
    }

    static GameObject Panel(string title)
    {
        var o = Make(title);
        o.Add(new Text { text = title });
        // Each panel gets three Text components in this order: the title, then the final score
        // text, then the high score text.
        o.Add(new finalscore { finalscoretext = o.Add(new Text()), highscoretext = o.Add(new Text()) });
        o.SetActive(false);
        return o;
    }

    // A prefab obstacle set: a box in the middle of the road.
    static GameObject Set(float width) =>
        new("set") { tag = "obstacle", components = { new Collider { size = new Vector3(width, 1, 1) } } };

    public static void Build(string scene)
    {
        // Each load starts from an empty button table, so the menu's buttons do not survive into
        // the level.
        buttons.Clear();
        if (scene == "menu")
        {
            var menu = Make("menu").Add(new startscript());
            buttons["start"] = menu.start;
            buttons["quit"] = menu.quit;
            return;
        }
        var p = Make("player", 0.5f);
        var box = p.Add(new Collider());
        // The mask 1 << 8 is 256, which selects layer 8, the layer given to the ground below.
        var move = p.Add(new usegravity { rb = p.Add(new Rigidbody { drag = 0.5f }), player = p.transform, playercollider = box, groundlayer = 1 << 8,
            jumpanimator = p.Add(new Animator()), poing = p.Add(new AudioSource { enabled = false }) });
        p.Add(new obstaclecollision { move = move, playercollider = box, groundlayer = 1 << 8 });

        // Centred at z 50 with a depth of 200, the ground spans z -50 to 150.
        var ground = Make("ground", -0.5f, 50);
        ground.layer = 8;
        ground.Add(new Collider { size = new Vector3(10, 1, 200) });
        ground.Add(new groundmovement { ground = ground.transform, player = p.transform, offset = new Vector3(0, 0, 50) });
        ground.Add(new groundcolorchange { groundcolorchangeanim = ground.Add(new Animator()), player = p.transform });

        Make("camera", 3, -6).Add(new camerafollow { player = p.transform, offset = new Vector3(0, 3, -6) });
        var score = Make("score");
        score.Add(new scorescript { player = p.transform, scoretext = score.Add(new Text()) });
        var manager = Make("gamemanager").Add(new gamemanager { player = p.transform, overui = Panel("game over"),
            wonui = Panel("won"), comb1 = Set(2), comb2 = Set(3), comb3 = Set(4), comb4 = Set(6) });
        var end = Make("end", 0.5f, 120);
        // A trigger, so the player passes through it and it raises OnTriggerEnter instead of
        // blocking the move.
        end.Add(new Collider { size = new Vector3(10, 2, 1), isTrigger = true });
        end.Add(new endlevel { manager = manager });

        buttons["restart"] = Make("restart").Add(new restartbuttonscript()).restartbutton;
        buttons["resethighscore"] = manager.resethighscore;
        buttons["quit"] = manager.quit;
    }
}
