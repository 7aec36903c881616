/*
 * Keeps a list of pending reminders that outlives app pauses. On resume it clears the platform's
 * notifications, reloads the list from a cache and drops expired entries (and those whose def is
 * gone). On pause it drops them again, resubmits each remaining one to the platform as a delay
 * from now, and stores the list back. ScheduleNotification adds an entry and then filters the
 * list: it thins out entries less than three hours apart and caps how many fall in each day,
 * keeping the lower Priority values. Init must run first, because it injects the dependencies and loads the list.
 */
using System;
using System.Collections.Generic;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using DraviBex.Utils;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars {
    public class PushNotificationsTracker : MonoBehaviour {
        
		[Dependency] private SharedTime _sharedTime;
		[Dependency] private Definitions _defs;
		[Dependency] private LocalizationData _localization;
		[Dependency] private AndroidNotifications _platformNotification;
		
		private List<PushNotificationData> _pendingNotifications;
		private PushNotificationsCache _pushNotificationCache;
		
        private bool _isLogEnabled = true;

	    /// <summary>
	    /// Set by the first Awake; any later instance finds it set and removes itself.
	    /// </summary>
	    private static PushNotificationsTracker _instance;
	    public PushNotificationsTracker() {
		}
	    
	    void Awake() {
		    // A second tracker logs an error, disables itself and destroys its whole GameObject,
		    // so only the first one ever handles pause events.
		    if (_instance != null) {
			    Debug.LogError("PushNotificationsTracker created more than one time");
			    enabled = false;
			    Destroy(gameObject);
			    return;
		    }
		    _instance = this;
	    }
	    
	    public void Init() {
		    ContainerHolder.Container.BuildUp(this);

			_pushNotificationCache = new PushNotificationsCache();

			// Runs the resume path by hand so that _pendingNotifications is loaded from the cache
			// before any ScheduleNotification call, which would otherwise find it null.
			OnApplicationPause(false);
	    }
	    
	    public void ScheduleNotification(string notificationDefId, long secondsDelay) {
		    PushNotificationDef def = GetNotificationDef(notificationDefId);
		    if (def == null) {
			    Debug.LogError("Def is null for " + notificationDefId);
			    return;
		    }

		    // For an exclusive def, every earlier pending entry with the same id is dropped first,
		    // so this path leaves at most one entry for it.
		    if (def.IsExclusive) {
			    for (int i = _pendingNotifications.Count -1 ; i >= 0 ; i--) {
				    if (_pendingNotifications[i].DefId == def.Id) {
					    _pendingNotifications.RemoveAt(i);
				    }
			    }
		    }
		    
		    _pendingNotifications.Add(new PushNotificationData() {
			    DefId = notificationDefId,
			    Timestamp = DateTime.Now.AddSeconds(secondsDelay).TotalSeconds()
		    });

		    FilterNotifications();
	    }

	    public void RemoveAllWithDefId(string defId) {
		    for (int i = _pendingNotifications.Count - 1; i >= 0 ; i--) {
			    if (_pendingNotifications[i].DefId == defId) {
				    _pendingNotifications.RemoveAt(i);
			    }
		    }
	    }
	    
	    void FilterNotifications() {
		    // Sorts latest first, so index 0 is the latest entry and the last index is the
		    // earliest.
		    _pendingNotifications.Sort((x, y) => y.Timestamp.CompareTo(x.Timestamp));

		    for (int i = _pendingNotifications.Count  -1 ; i >= 0 ; i--) {
			    if (i == 0) {
				    continue;
			    }

			    PushNotificationData currNotification = _pendingNotifications[i];
			    PushNotificationData prevNotification = _pendingNotifications[i - 1];
			    
			    // Neighbours closer than 10800 s (three hours) lose one entry. The lower Priority
			    // value survives, and on a tie the later entry at i - 1 stays. For example,
			    // entries 5000 s apart with priorities 2 and 1 keep the one with 1. After a
			    // removal at i - 1 the survivor shifts down to i - 1 and is compared with the next
			    // neighbour.
			    if (Mathf.Abs(prevNotification.Timestamp - currNotification.Timestamp) < 10800f) {
				    PushNotificationDef prevDef = GetNotificationDef(prevNotification.DefId);
				    PushNotificationDef currDef = GetNotificationDef(currNotification.DefId);
				    
				    if (currDef.Priority < prevDef.Priority) {
					    _pendingNotifications.RemoveAt(i - 1);
				    } else {
					    _pendingNotifications.RemoveAt(i);
				    }
			    }
		    }

		    // With more than three entries, walks from the earliest entry toward later ones one
		    // day at a time, starting at today's midnight.
		    if (_pendingNotifications.Count > 3) {
			    int index = _pendingNotifications.Count - 1;

			    DateTime now = DateTime.Now;
			    long day = new DateTime(now.Year, now.Month, now.Day).TotalSeconds();
			    
			    while (index >= 3) {
				    int countInDay = 0;
				    for (int i = index ; i >= 0 ; i--) {
					    PushNotificationData currNotification = _pendingNotifications[i];
					    // Counts consecutive entries within 86400 s either side of the current day
					    // value and stops at the first one outside.
					    if (Mathf.Abs(currNotification.Timestamp - day) <= 86400f) {
						    countInDay++;
					    } else {
						    break;
					    }
				    }

				    if (countInDay > 3) {
					    List<PushNotificationData> dayNotifications = _pendingNotifications.GetRange(index - countInDay  + 1, countInDay);
					    // Sorts that day's entries by ascending Priority value, so entries past
					    // the first three (the highest values) are removed from the main list.
					    dayNotifications.Sort((x, y) => GetNotificationDef(x.DefId).Priority.CompareTo(GetNotificationDef(y.DefId).Priority));

					    for (int i = dayNotifications.Count - 1; i >= 3; i--) {
						    _pendingNotifications.Remove(dayNotifications[i]);
					    }
				    }

				    index -= countInDay;
				    day += 86400L;
			    }
		    }
	    }
	    
	    PushNotificationDef GetNotificationDef(string defId) {
			// Returns null and logs an error for an unknown id. The pending list holds known ids
			// only: RemoveOldNotifications drops a cached entry whose def is gone.
			if (_defs.PushNotificationDefDict.ContainsKey(defId)) {
				return _defs.PushNotificationDefDict[defId];
			}
			Debug.LogError("Can't find def with id: " + defId);
			return null;
	    }

	    /// <summary>
	    /// Unity message: true when the app goes to the background, false when it returns.
	    /// </summary>
	    private void OnApplicationPause(bool isPause) {
		    if (isPause) {
			    ScheduleNotifications();
		    } else {
			    _platformNotification.ClearNotifications();
			    GetNotificationsFromCache();
		    }
	    }

	    void ScheduleNotifications() {
		    _platformNotification.ClearNotifications();
		    
		    RemoveOldNotifications();
		    
			long now = DateTime.Now.TotalSeconds();
			for (int i = 0 ; i < _pendingNotifications.Count ; i++) {
				PushNotificationData data = _pendingNotifications[i];
				PushNotificationDef notificationDef = GetNotificationDef(data.DefId);
				
				// The list index becomes the platform id, so ids run 0..Count-1 after each pause.
				data.NotificationId = i;

				// The delay is the stored timestamp minus now, in seconds; expired entries were
				// removed just above, so it is not negative.
				_platformNotification.SendNotification(i, _localization.Get(notificationDef.Caption),
					_localization.Get(notificationDef.Description), data.Timestamp - now);
			}
			
			_pushNotificationCache.StoreCache(_pendingNotifications);
	    }

	    void GetNotificationsFromCache() {
		    _pendingNotifications = _pushNotificationCache.GetCache();
		    if (_pendingNotifications == null) {
			    _pendingNotifications = new List<PushNotificationData>();
		    }
		    RemoveOldNotifications();
	    }

	    void RemoveOldNotifications() {
		    long now = DateTime.Now.TotalSeconds();
			for (int i = _pendingNotifications.Count - 1; i >= 0 ; --i) {
				if (_pendingNotifications[i].Timestamp < now || !_defs.PushNotificationDefDict.ContainsKey(_pendingNotifications[i].DefId)) {
					_pendingNotifications.RemoveAt(i);
				}
			}   
	    }

	    private void Log(string msg) {
		    if (_isLogEnabled) {
			    Debug.Log("PNT: " + msg);
		    }
	    }


	    /// <summary>
	    /// Formats hours from now to one decimal; a timestamp 5400 s ahead gives "1.5".
	    /// </summary>
	    string TimestampToHours(long timestamp) {
		    long now = DateTime.Now.TotalSeconds();
		    return string.Format("{0:N1}", (timestamp - now) / 60f / 60f);
	    }
	    
	    string DelayToHours(long delay) {
		    // A 7200 s delay gives "2.0".
		    return string.Format("{0:N1}", delay / 60f / 60f);
	    }
    }
}
