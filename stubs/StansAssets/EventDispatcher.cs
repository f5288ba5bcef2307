// Stands in for the Android/iOS native and Google Play plugin: the event dispatcher that its objects
// raise their events through (addEventListener/removeEventListener/dispatch), kept in memory.
using System.Collections.Generic;
using UnityEngine;

public class EventDispatcher : MonoBehaviour
{
	private Dictionary<string, List<DataEventHandlerFunction>> dataListeners = new Dictionary<string, List<DataEventHandlerFunction>>();
	private Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();

	public void addEventListener(string eventName, EventHandlerFunction handler)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<EventHandlerFunction>();
		listeners[eventName].Add(handler);
	}

	public void addEventListener(string eventName, DataEventHandlerFunction handler)
	{
		if (!dataListeners.ContainsKey(eventName))
			dataListeners[eventName] = new List<DataEventHandlerFunction>();
		dataListeners[eventName].Add(handler);
	}

	public void removeEventListener(string eventName, EventHandlerFunction handler)
	{
		if (listeners.ContainsKey(eventName))
			listeners[eventName].Remove(handler);
	}

	public void removeEventListener(string eventName, DataEventHandlerFunction handler)
	{
		if (dataListeners.ContainsKey(eventName))
			dataListeners[eventName].Remove(handler);
	}

	// Calls every listener of the event; a listener may remove itself while it runs.
	public void dispatch(string eventName, object data = null)
	{
		if (listeners.ContainsKey(eventName))
			foreach (EventHandlerFunction handler in listeners[eventName].ToArray())
				handler();
		if (dataListeners.ContainsKey(eventName))
		{
			CEvent e = new CEvent(data, this);
			foreach (DataEventHandlerFunction handler in dataListeners[eventName].ToArray())
				handler(e);
		}
	}
}
