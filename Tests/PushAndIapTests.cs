/*
 * Exercises the push-notification tracker and the in-app purchase configuration under xUnit.
 * StartTracker builds a new DI container holding the fake Android device, clears the tracker's
 * static _instance by reflection, and then runs Awake and Init, so each test gets its own tracker.
 * Pause calls the non-public OnApplicationPause hook the way the engine would, and the
 * notification test reads what reached the device after each pause change. The IAP test fills a
 * ConfigurationBuilder from the default catalog and checks its products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DesertWars;
using DraviBex.Utils;
using UnityDI;
using UnityEngine.Purchasing;
using Xunit;

public class PushAndIapTests
{
    /// <summary>
    /// The container holds this fake device, so the tracker schedules onto it, and the assertions
    /// read its Scheduled list.
    /// </summary>
    private readonly AndroidNotifications _device = new AndroidNotifications();

    private PushNotificationsTracker StartTracker()
    {
        ContainerHolder.Container = new Container();
        ContainerHolder.Container.RegisterInstance(_device);
        new LevelInitializer().Init();
        var tracker = new PushNotificationsTracker();
        // The static _instance is set to null so that the Awake call below does not find a
        // singleton kept from an earlier test.
        typeof(PushNotificationsTracker).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // Awake and OnApplicationPause are non-public engine callbacks, so reflection invokes
        // them, with Awake before Init as in a scene.
        typeof(PushNotificationsTracker).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracker, null);
        tracker.Init();
        return tracker;
    }

    private static void Pause(PushNotificationsTracker tracker, bool pause) =>
        typeof(PushNotificationsTracker).GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracker, new object[] { pause });

    [Fact]
    public void Tracker_SchedulesOnPauseKeepingTheHigherPriorityAndOneExclusive()
    {
        // A reminder kept from an earlier version, whose def is gone, is dropped.
        new PushNotificationsCache().StoreCache(new List<PushNotificationData>
            { new PushNotificationData { DefId = "removed_def", Timestamp = DateTime.Now.AddHours(1).TotalSeconds() } });
        var tracker = StartTracker();
        tracker.ScheduleNotification("come_back", 3600);
        tracker.ScheduleNotification("daily_bonus", 5000);
        tracker.ScheduleNotification("chest_ready", 20000);
        // A second chest_ready request, for 40000 seconds, follows the one for 20000 seconds.
        tracker.ScheduleNotification("chest_ready", 40000);
        Pause(tracker, true);

        // Of the four requests, only two are expected on the device: one chest message first, then
        // daily_bonus. The request for come_back at 3600 seconds is left out.
        Assert.Equal(2, _device.Scheduled.Count);
        Assert.StartsWith("Chest ready", _device.Scheduled[0]);
        Assert.StartsWith("Daily bonus", _device.Scheduled[1]);

        // Resuming is expected to clear everything scheduled on the device.
        Pause(tracker, false);
        Assert.Empty(_device.Scheduled);
        // Once daily_bonus is removed, the next pause is expected to leave only one notification.
        tracker.RemoveAllWithDefId("daily_bonus");
        Pause(tracker, true);
        Assert.Single(_device.Scheduled);
    }

    [Fact]
    public void IapConfiguration_TakesEveryCatalogProductWithItsStoreIdsAndPayouts()
    {
        var builder = new ConfigurationBuilder();
        IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, ProductCatalog.LoadDefaultCatalog());

        Assert.Equal(new[] { "soft_pack_1", "hard_pack_1", "premium_week", "offer_buggy_pack" }, builder.products.Select(p => p.id));
        var soft = builder.products[0];
        Assert.Equal("soft_pack_1_ios", soft.storeSpecificIds["AppleAppStore"]);
        Assert.Equal(1000, soft.payouts.Single().quantity);
        // premium_week defines no store-specific ids, so the dictionary is expected to stay null,
        // not empty.
        Assert.Null(builder.products[2].storeSpecificIds);
    }
}
