// Stands in for the Android/iOS native and Google Play plugin: the event that its dispatcher hands to listeners.
public class CEvent
{
	public object data;
	public EventDispatcher dispatcher;

	public CEvent(object data, EventDispatcher dispatcher)
	{
		this.data = data;
		this.dispatcher = dispatcher;
	}
}
