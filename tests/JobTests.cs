/*
 * Drives the scenes that Game builds through Game.Frame, one line of held words per frame, and
 * checks the player's position, the active scene, UI texts, animator flags and the stored high
 * score. Scene objects, PlayerPrefs, Input keys and the engine clock are static and carry over
 * between tests, so each test loads its scene first, and those that depend on the high score set
 * it themselves. The static constructor hooks Game.Build in as the scene builder, which LoadScene
 * needs before it is first called. The lookup properties search afresh on each use, so they follow
 * whatever scene is loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A test a job, through the scenes that example/ builds.
public class JobTests
{
    static Vector3 At => Game.Find("player").transform.position;
    static gamemanager Manager => Object.FindObjectOfType<gamemanager>();
    static usegravity Move => Object.FindObjectOfType<usegravity>();
    static string Shown => Object.FindObjectOfType<scorescript>().scoretext.text;
    static JobTests() => SceneManager.builder = Game.Build;
    /// <summary>
    /// The same words are held on every frame, so GetKeyDown fires only on the first of them.
    /// </summary>
    static void Run(int frames, string keys = "") { for (int i = 0; i < frames; i++) Game.Frame(keys); }

    // Loads level01 with the player at x (4: the lane the sets leave free) and runs it.
    static void Level(float x, int frames, string keys = "")
    {
        SceneManager.LoadScene("level01");
        Game.Find("player").transform.position.x = x;
        Run(frames, keys);
    }

    [Fact]
    public void Menu()
    {
        SceneManager.LoadScene("menu");
        Run(1, "start");
        Assert.Equal("level01", SceneManager.GetActiveScene().name);
        Run(1, "quit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void RunAndSteer()
    {
        Level(0, 50);
        Run(5, "right");
        // Fifty frames at 0.02 s is one second of engine time.
        Assert.True(At.z > 2 && At.x > 0);
        Level(0, 5, "left");
        Assert.True(At.x < 0);
    }

    [Fact]
    public void Jump()
    {
        Level(4, 160);
        var flags = Move.jumpanimator.bools;
        Run(1, "space");
        Assert.True(flags["spacepressed"] && Move.poing.enabled && !flags["groundcollide"]);
        Run(5);
        Run(1, "space"); // in mid-air: no second lift, so it lands in time below
        Run(44);
        Assert.True(At.y > 0.6f && !Move.poing.enabled);
        Run(20);
        Assert.True(flags["groundcollide"] && !flags["spacepressed"]);
        Run(150);
        Assert.False(flags["groundcollide"]);
    }

    [Fact]
    public void Obstacles()
    {
        Level(4, 141);
        var sets = SceneManager.objects.Where(o => o.tag == "obstacle");
        // Counts only copies made by Instantiate: the prefab sets are never added to the scene
        // list, and Instantiate keeps their tag.
        Assert.Equal(new float[] { 20, 40, 60, 80, 100, 120 }, sets.Select(o => o.transform.position.z));
    }

    [Fact]
    public void CrashShowsFinalAndHighScore()
    {
        PlayerPrefs.SetInt("highscore", 1000);
        Level(0, 200);
        Manager.won();
        // Calling won() after a crash must leave the won panel hidden.
        Assert.True(!Manager.wonui.activeSelf && !Move.enabled && At.z < 20);
        var texts = Manager.overui.components.OfType<UnityEngine.UI.Text>();
        // The texts appear in the order Panel added them: title, final score, high score.
        Assert.Equal(new[] { "game over", "19", "high score:-1000" }, texts.Select(t => t.text));
        PlayerPrefs.SetInt("highscore", 5);
        Run(1);
        Assert.Equal("high score:-19", texts.Last().text);
    }

    [Fact]
    public void FallEndsTheRunAndFreezesTheScore()
    {
        Level(0, 50);
        Assert.Equal(At.z.ToString("0"), Shown);
        Run(60, "right");
        string final = Shown;
        Run(20);
        Assert.True(At.y < -2 && Manager.overui.activeSelf && final == Shown && At.z > int.Parse(final) + 1);
    }

    [Fact]
    public void RestartKeepsTheHighScoreAndResetClearsIt()
    {
        Level(0, 200);
        PlayerPrefs.SetInt("highscore", 9);
        Run(1, "restart");
        Assert.True(!Manager.overui.activeSelf && At.z < 0.1f && Shown == "0" && PlayerPrefs.GetInt("highscore") == 9);
        Run(1, "resethighscore");
        Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void Camera()
    {
        Level(0, 50);
        var camera = Game.Find("camera").transform;
        float before = camera.position.z, player = At.z;
        Run(1);
        // Each frame the camera closes an eighth of the gap to the player's z minus 6: starting at
        // 0 with the player at 10, it moves to 0.5.
        Assert.True(camera.position.z == before + (player - 6 - before) * 0.125f && camera.lookingAt.z == player);
    }

    [Fact]
    public void GroundChangesColourAtHundredMetresThenTheEndWins()
    {
        Level(4, 1);
        var colour = Object.FindObjectOfType<groundcolorchange>().groundcolorchangeanim;
        // Cleared after the first frame, so any state set later proves the colour change.
        colour.state = null;
        Run(420);
        Assert.True(colour.state != null && Game.Find("ground").transform.position.z == At.z + 50);
        Run(80);
        Assert.True(Manager.wonui.activeSelf);
        Run(100, "right");
        // Falling after winning must not bring up the game-over panel.
        Assert.True(At.y < -2 && !Manager.overui.activeSelf);
    }
}
