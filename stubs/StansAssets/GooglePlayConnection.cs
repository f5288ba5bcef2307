// Stands in for the Google Play plugin: the connection to the Google Play games service. start()
// initialises it and connect() signs in the account on the device (chosen by the host or a test;
// none means sign-in fails); each step answers on a later frame through the dispatcher's events.
using System;
using System.Collections;

public class GooglePlayConnection : Singletone<GooglePlayConnection>
{
	public GooglePlayerTemplate account;
	GPConnectionState current = GPConnectionState.STATE_UNCONFIGURED;

	public static GPConnectionState state
	{
		get { return IsDestroyed ? GPConnectionState.STATE_UNCONFIGURED : instance.current; }
	}

	public void start(int clientsToUse)
	{
		if (current != GPConnectionState.STATE_UNCONFIGURED)
			return;
		Later(() =>
		{
			current = GPConnectionState.STATE_DISCONNECTED;
			dispatch("connection_initialized");
		});
	}

	public void connect()
	{
		if (current != GPConnectionState.STATE_DISCONNECTED)
			return;
		current = GPConnectionState.STATE_CONNECTING;
		Later(() =>
		{
			current = account != null ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
			dispatch(account != null ? "player_connected" : "player_disconnected");
		});
	}

	public void Later(Action answer)
	{
		StartCoroutine(NextFrame(answer));
	}

	IEnumerator NextFrame(Action answer)
	{
		yield return null;
		answer();
	}
}
