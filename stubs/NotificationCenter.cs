// Stand-in for the NotificationCenter community script the game used: observers are recorded
// under a notification name. Nothing in the game posts a notification.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    private static NotificationCenter defaultCenter;

    private readonly Hashtable notifications = new Hashtable();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        if (notifications[name] == null)
        {
            notifications[name] = new List<Component>();
        }
        List<Component> observers = (List<Component>)notifications[name];
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public class Notification
    {
        public Hashtable data;
    }
}
