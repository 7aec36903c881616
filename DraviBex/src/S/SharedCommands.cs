/*
 * MessagePack payloads for shared commands, one per command and named module_method. Each property
 * carries the method argument of the same name under Key 1.
 */
using MessagePack;

namespace S
{
    [MessagePackObject]
    public class DesertWarsLeaderboardModule_DebugSetHonorPoints
    {
        [Key(1)]
        public int points { get; set; }
    }

    [MessagePackObject]
    public class DesertWarsQuestsModule_DebugSkipCooldown
    {
    }

    [MessagePackObject]
    public class DesertWarsQuestsModule_GiveAdsReal
    {
        [Key(1)]
        public int amount { get; set; }
    }
}
