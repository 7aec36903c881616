/*
 * Stand-in for Unity's scene loading (UnityEngine.SceneManagement): there are no scenes here, so
 * LoadScene keeps and prints the name of the scene asked for.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string LoadedScene { get; private set; }

        public static void LoadScene(string sceneName)
        {
            LoadedScene = sceneName;
            System.Console.WriteLine("load scene: " + sceneName);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
}
