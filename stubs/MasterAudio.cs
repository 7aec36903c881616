/*
 * Stand-in for the Master Audio sound package (DarkTonic.MasterAudio): no device plays sound here;
 * PlaySound keeps the name of each sound asked for.
 */
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static readonly List<string> Played = new List<string>();

        public static void PlaySound(string soundName, float volume = 1f) { Played.Add(soundName); }
    }
}
