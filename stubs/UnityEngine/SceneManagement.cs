// Stand-in for Unity's scene manager (not the engine itself).
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        /// <summary>The scene's place in Engine.BuildScenes.</summary>
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>Ends the current scene, running OnDestroy on its objects, and makes the named scene active.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var go in Engine.objects.ToArray())
            {
                go.DestroyNow();
            }
            active = new Scene { name = sceneName, buildIndex = Array.IndexOf(Engine.BuildScenes, sceneName) };
        }
    }
}
