/*
 * Stand-in for Unity's scene loading (UnityEngine.SceneManagement): there are no scene files here,
 * so LoadScene destroys the root objects of the scene loaded before (those its loader listed in
 * Objects), then keeps and prints the name of the scene asked for.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string LoadedScene { get; private set; }

        /// <summary>The root objects of the loaded scene.</summary>
        public static readonly System.Collections.Generic.List<GameObject> Objects = new System.Collections.Generic.List<GameObject>();

        public static void LoadScene(string sceneName)
        {
            foreach (var root in Objects)
                Object.Destroy(root);
            Objects.Clear();
            LoadedScene = sceneName;
            System.Console.WriteLine("load scene: " + sceneName);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
}
