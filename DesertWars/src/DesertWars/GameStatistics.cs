/*
 * Records the game's statistics events, checks chosen names against a word list, and reports the
 * build version. Each statistics call passes its name and values to Log, which formats one line,
 * adds it to a static list and writes it to the Unity console. The word list loads from its
 * resource on the first check and is reused for the rest of the run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DesertWars
{
    /// <summary>The game's statistics events; each is logged and kept for this run.</summary>
    public static class GameStatistics
    {
        public static readonly List<string> Events = new List<string>();

        /// <summary>
        /// Values are joined with ", " after the name and a colon, so OnTutorialStatStep("intro")
        /// stores "TutorialStep: intro". Events is never cleared here, so it grows for the whole
        /// run.
        /// </summary>
        private static void Log(string name, params object[] values)
        {
            var line = name + ": " + string.Join(", ", values);
            Events.Add(line);
            Debug.Log("stat " + line);
        }

        public static void OnTutorialStatStep(string step) { Log("TutorialStep", step); }

        public static void OnVideoWatched(string screen, string reason, string item) { Log("VideoWatched", screen, reason, item); }

        public static void OnShopItemClick(string itemId, string cameFrom, int session) { Log("ShopItemClick", itemId, cameFrom, session); }

        public static void OnBattleStarted(string carId, string weaponId, int carLevel, int weaponLevel, string mode, int bots, string matchGuid, int session)
        {
            Log("BattleStarted", carId, weaponId, carLevel, weaponLevel, mode, bots, matchGuid, session);
        }

        public static void OnBattleEnded(string carId, string weaponId, string mode, bool victory, int seconds, int score, int frags, int deaths, string matchGuid)
        {
            Log("BattleEnded", carId, weaponId, mode, victory, seconds, score, frags, deaths, matchGuid);
        }

        public static void OnBattleAbandoned(int seconds, string abandonType, int frags, int deaths, int score, string carId, string weaponId, string matchGuid)
        {
            Log("BattleAbandoned", seconds, abandonType, frags, deaths, score, carId, weaponId, matchGuid);
        }
    }

    /// <summary>Names that may not be chosen, one per line in the BadWords resource.</summary>
    public static class BadWordsFilter
    {
        private static HashSet<string> _words;

        public static bool IsBadWord(string name)
        {
            // The list loads once, on the first check. Splitting on both '\n' and '\r' with
            // RemoveEmptyEntries handles "\r\n" endings and keeps out empty strings, which IndexOf
            // would find in every name.
            if (_words == null)
                _words = new HashSet<string>(Resources.Load<TextAsset>("BadWords").text
                    .Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries), System.StringComparer.OrdinalIgnoreCase);
            // A name is rejected if a listed word appears anywhere inside it, ignoring case. For
            // example, the word "abc" rejects "xAbCx".
            foreach (var word in _words)
                if (name.IndexOf(word, System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            return false;
        }
    }

    public static class BuildVersionHelper
    {
        public static string GetBuildVersion()
        {
            // This is the executing assembly's version, formatted as major.minor.build.revision.
            return typeof(BuildVersionHelper).Assembly.GetName().Version.ToString();
        }
    }

    /// <summary>The analytics service's integration; the screens only hold it.</summary>
    public class FlurryIntegration
    {
    }

    /// <summary>The audio mixer's settings; the screens only hold it.</summary>
    public class AudioMixerSettingsLoader
    {
    }
}
