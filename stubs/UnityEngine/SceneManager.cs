// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement). Scenes are engine
// assets and are not rebuilt: a loaded scene has no objects of its own.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        readonly string m_name;

        internal Scene(string name)
        {
            m_name = name;
        }

        public string name
        {
            get { return m_name; }
        }

    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, LoadSceneMode>> s_pending = new List<KeyValuePair<string, LoadSceneMode>>();
        static Scene s_activeScene;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return s_activeScene;
        }

        /// <summary>Takes effect on the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            s_pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
        }

        /// <summary>
        /// A Single load destroys every object not kept by DontDestroyOnLoad; each load then raises
        /// sceneLoaded.
        /// </summary>
        internal static void ProcessPendingLoads()
        {
            KeyValuePair<string, LoadSceneMode>[] loads = s_pending.ToArray();
            s_pending.Clear();
            foreach (KeyValuePair<string, LoadSceneMode> load in loads)
            {
                Scene scene = new Scene(load.Key);
                if (load.Value == LoadSceneMode.Single)
                {
                    foreach (GameObject go in EngineLoop.RootObjects())
                    {
                        if (!go.m_keepOnLoad)
                            EngineLoop.DestroyNow(go);
                    }
                    s_activeScene = scene;
                }
                Debug.Log(string.Format("[SceneManager] scene {0} loaded ({1})", load.Key, load.Value));
                if (sceneLoaded != null)
                    sceneLoaded(scene, load.Value);
            }
        }
    }
}
