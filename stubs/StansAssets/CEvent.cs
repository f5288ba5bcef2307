// Stands in for the Android/iOS native and Google Play plugin: the event that its dispatcher hands to listeners.
public class CEvent
{
	public string name;
	public object data;
	public EventDispatcher dispatcher;

	public CEvent(string name, object data, EventDispatcher dispatcher)
	{
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}
