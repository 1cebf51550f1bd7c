// Stand-in for the Unity engine: time, input, screen, assets, scenes and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps engine globals as plain static fields that Host and tests set directly, with the scene
    /// list and index read from Host.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Q = 113, R = 114, LeftShift = 304 }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<object> down = new HashSet<object>();
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public static class Screen
    {
        public static Resolution[] resolutions = new Resolution[0];
        public static Resolution currentResolution;
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            currentResolution = new Resolution { width = width, height = height, refreshRate = currentResolution.refreshRate };
            fullScreenMode = fullscreenMode;
        }
    }

    public static class Resources
    {
        // A prefab that the host registered, or a blank sprite or sound named after its file.
        public static T Load<T>(string path) where T : Object
        {
            if (Host.prefabs.TryGetValue(path, out var asset))
                return asset as T;
            if (typeof(T) == typeof(GameObject))
                return null;
            // Unity's Resources.Load gives null when no asset is at the path; here only a
            // GameObject gets null, and any other type gets a new empty asset.
            var placeholder = (T)Activator.CreateInstance(typeof(T));
            placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
            return placeholder;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.scenes[Host.scene], buildIndex = Host.scene };

        // At the end of the frame every object not kept by DontDestroyOnLoad goes.
        public static void LoadScene(int sceneBuildIndex) => Host.nextScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Host.scenes, sceneName));
    }
}
