using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends a notification's name as a message to every observer of that name.
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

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
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        if (!observers.ContainsKey(name))
        {
            return;
        }
        // Destroyed observers are dropped instead of being sent to.
        observers[name].RemoveAll(observer => observer == null);
        foreach (Component observer in observers[name].ToArray())
        {
            observer.gameObject.SendMessage(name);
        }
    }
}
