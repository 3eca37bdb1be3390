// Stand-in for the NotificationCenter script: observers added by notification name; posting calls
// each live observer's method of that name with the Notification, as SendMessage does.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter {
	static NotificationCenter defaultCenter;
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter {
		get {
			if (defaultCenter == null) defaultCenter = new NotificationCenter();
			return defaultCenter;
		}
	}

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey(name)) observers[name] = new List<Component>();
		observers[name].Add(observer);
	}

	public void PostNotification (Component sender, string name) {
		foreach (Component observer in observers.GetValueOrDefault(name, new List<Component>()).ToArray()) {
			if (observer != null) observer.SendMessage(name, new Notification(sender, name));
		}
	}

	public class Notification {
		public Component sender;
		public string name;
		public Notification (Component sender, string name) { this.sender = sender; this.name = name; }
	}
}
