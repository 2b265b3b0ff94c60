using System.Collections.Generic;

namespace ALROREN.Shared
{
	/// <summary>A message posted by name to every observer of that name.</summary>
	public class Notification
	{
		public Notification(object sender, object message)
		{
			Sender = sender;
			Message = message;
		}

		public string Name { get; internal set; }
		public object Sender { get; private set; }
		public object Message { get; private set; }
	}

	/// <summary>Observers registered under a name; PostNotification calls them in the order they were added.</summary>
	public class NotificationManager
	{
		public delegate void NotificationDelegate(Notification notification);

		private readonly Dictionary<string, List<NotificationDelegate>> observers = new Dictionary<string, List<NotificationDelegate>>();

		public static NotificationManager Instance { get; } = new NotificationManager();

		public NotificationDelegate AddObserver(NotificationDelegate observer, string name)
		{
			List<NotificationDelegate> list;
			if (!observers.TryGetValue(name, out list))
				observers[name] = list = new List<NotificationDelegate>();
			list.Add(observer);
			return observer;
		}

		public void RemoveObserver(NotificationDelegate observer, string name)
		{
			List<NotificationDelegate> list;
			if (observers.TryGetValue(name, out list))
				list.Remove(observer);
		}

		public void PostNotification(string name)
		{
			PostNotification(name, new Notification(null, null));
		}

		public void PostNotification(string name, Notification notification)
		{
			List<NotificationDelegate> list;
			if (!observers.TryGetValue(name, out list))
				return;
			notification.Name = name;
			foreach (NotificationDelegate observer in list.ToArray())
				observer(notification);
		}
	}
}
