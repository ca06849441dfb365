/*
 * Sends named notifications to components. AddObserver files a component under a name, and
 * PostNotification calls each observer's method of that name through SendMessage, passing a
 * Notification with the sender and the name. A component added twice receives each post twice, and
 * a name with no observers posts nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	public static NotificationCenter DefaultCenter = new NotificationCenter();
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public class Notification
	{
		public Component sender;
		public string name;

		public Notification(Component sender, string name)
		{
			this.sender = sender;
			this.name = name;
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
		// Observers destroyed with their scene are dropped.
		observers[name].RemoveAll(o => !o);
		// A copy is iterated, so observers added during a post don't break the loop.
		foreach (Component observer in observers[name].ToArray())
		{
			observer.SendMessage(name, new Notification(sender, name));
		}
	}
}
