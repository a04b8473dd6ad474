// A stand-in for the Unity engine: the clock, input, log and scene list, which the host sets and the
// scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedTime;
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttons = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => SceneManager.sceneNames[buildIndex];
    }

    public static class SceneManager
    {
        // The build list: scene names by build index. Scene 0 is active at first.
        public static string[] sceneNames = new string[0];
        static int activeIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };
        public static void LoadScene(int sceneBuildIndex) => activeIndex = sceneBuildIndex;
    }
}
