// Stand-in for Unity's file download and scene loading. With no engine to parse a bundle, a bundle file
// holds the one scene named after the file; loading it destroys the old scene's objects and raises
// sceneLoaded, where the host's code builds the new scene (scene files are not written).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly string path;
        public string error { get; }
        public bool isDone => true;

        public WWW(string url)
        {
            path = url.Substring("file://".Length);
            try
            {
                File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public AssetBundle assetBundle => new AssetBundle(Path.GetFileNameWithoutExtension(path));

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        readonly string scene;

        internal AssetBundle(string scene)
        {
            this.scene = scene;
            SceneManagement.SceneManager.bundled.Add(scene);
        }

        /// <summary>Its scene can no longer be loaded; a scene already loaded stays.</summary>
        public void Unload(bool unloadAllLoadedObjects) => SceneManagement.SceneManager.bundled.Remove(scene);
    }

    public class AsyncOperation
    {
        readonly string scene;
        int steps;
        public bool allowSceneActivation = true;

        internal AsyncOperation(string scene) { this.scene = scene; }

        public float progress => steps < 3 ? steps * 0.3f : 0.9f;

        internal void Step()
        {
            if (steps < 3)
            {
                steps++;
            }
            else if (allowSceneActivation)
            {
                Player.operations.Remove(this);
                SceneManagement.SceneManager.Activate(scene);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly System.Collections.Generic.HashSet<string> bundled = new System.Collections.Generic.HashSet<string>();
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!bundled.Contains(sceneName))
            {
                Debug.Log("Scene '" + sceneName + "' is in no loaded bundle");
                return null;
            }
            AsyncOperation op = new AsyncOperation(sceneName);
            Player.operations.Add(op);
            return op;
        }

        internal static void Activate(string scene)
        {
            foreach (GameObject g in GameObject.All.ToList()) Object.Destroy(g);
            active = new Scene { name = scene };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            bundled.Clear();
            active = default;
            sceneLoaded = null;
        }
    }
}
