// Stand-in for the Unity engine: the host's own part, which Unity does itself and has no public calls for.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game loop: each Frame scales its step by timeScale, calls Start on active scripts
    /// that have not started, then Update on every active one, then the Invoke calls that are due.
    /// It then clears pressed keys and destroys what Destroy queued, and if a scene load was asked,
    /// it removes every root object not marked kept before switching the scene index.
    /// </summary>
    public static class Host
    {
        public static readonly string[] scenes = { "Boot", "MainMenu", "Tutorial", "Level1", "Level2", "Level3", "Level4", "Boss", "Credits", "Settings" };
        internal static List<GameObject> world = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(float time, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static int scene, nextScene = -1;

        // Empties the world and puts the engine back as it starts, in the given scene.
        public static void Reset(int buildIndex = 0)
        {
            world.Clear();
            doomed.Clear();
            invokes.Clear();
            prefabs.Clear();
            Input.axes.Clear();
            Input.down.Clear();
            scene = buildIndex;
            nextScene = -1;
            Time.time = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Application.quitRequested = false;
        }

        // Keeps the object out of the world, as an asset that Resources.Load finds under the path.
        public static void Prefab(string path, GameObject prefab)
        {
            world.RemoveAll(prefab.Tree().Contains);
            prefabs[path] = prefab;
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        // A key or a button is down for the next frame only.
        public static void Press(object keyOrButton) => Input.down.Add(keyOrButton);

        public static void Run(float seconds, float frame = 0.125f)
        {
            for (var n = (int)System.Math.Round(seconds / frame); n > 0; n--)
                Frame(frame);
        }

        public static void Frame(float seconds = 0.125f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = world.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => s.isActiveAndEnabled && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts.Where(s => s.isActiveAndEnabled))
                script.Call("Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.script != null)
                    invoke.script.Call(invoke.method);
            }
            Input.down.Clear();
            doomed.ForEach(Kill);
            doomed.Clear();
            if (nextScene >= 0)
            {
                world.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Kill);
                scene = nextScene;
                nextScene = -1;
            }
        }

        static void Kill(Object obj)
        {
            if (obj == null)
                return;
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null);
            foreach (var g in gameObject.Tree().ToList())
            {
                world.Remove(g);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }
    }
}
