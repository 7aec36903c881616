/*
 * Stand-in for UnityEngine.Resources and TextAsset: Load<TextAsset>(name) reads the file of that
 * name (any extension) from the Resources folder beside the program. Load(name) hands back the
 * prefab the scene registered under that name in Prefabs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset
    {
        public string text { get; set; }
    }

    public static class Resources
    {
        public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();

        public static Object Load(string path) { return Prefabs.TryGetValue(path, out var prefab) ? prefab : null; }

        public static T Load<T>(string path) where T : class
        {
            var folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { text = File.ReadAllText(file) } as T;
        }
    }
}
