/*
 * Stand-in for the device's local-notification plug-in: it keeps the notifications it is asked
 * to show, by id, and prints each one.
 */
using System.Collections.Generic;

public class AndroidNotifications
{
    public readonly SortedDictionary<int, string> Scheduled = new SortedDictionary<int, string>();

    public void ClearNotifications()
    {
        Scheduled.Clear();
    }

    public void SendNotification(int id, string title, string text, long delaySeconds)
    {
        Scheduled[id] = title + ": " + text + " in " + delaySeconds + " s";
        System.Console.WriteLine("notification " + id + " " + Scheduled[id]);
    }
}
