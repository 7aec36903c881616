using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace DesertWars
{
    /// <summary>A pending notification: its def, its time in seconds and its platform id.</summary>
    public class PushNotificationData
    {
        public string DefId;
        public long Timestamp;
        public int NotificationId;
    }

    /// <summary>Keeps the pending notifications in the player preferences across pauses.</summary>
    public class PushNotificationsCache
    {
        private const string Key = "PushNotificationsCache";

        public List<PushNotificationData> GetCache()
        {
            return JsonConvert.DeserializeObject<List<PushNotificationData>>(PlayerPrefs.GetString(Key, "null"));
        }

        public void StoreCache(List<PushNotificationData> notifications)
        {
            PlayerPrefs.SetString(Key, JsonConvert.SerializeObject(notifications));
        }
    }
}
