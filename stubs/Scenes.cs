// Stand-in for Unity's UI text and scene loading; the host gives LoadScene a builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static List<GameObject> objects = new();
        public static Action<string> builder;
        static string active;
        public static Scene GetActiveScene() => new() { name = active };

        // Clears the scene and asks the host's builder for the named one.
        public static void LoadScene(string sceneName)
        {
            objects.Clear();
            Engine.invokes.Clear();
            active = sceneName;
            builder(sceneName);
        }
    }
}
