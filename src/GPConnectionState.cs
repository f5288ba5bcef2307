/// <summary>
/// Lists connection states from unconfigured to connected, numbered zero to three.
/// </summary>
public enum GPConnectionState { STATE_UNCONFIGURED = 0,
STATE_DISCONNECTED = 1,
STATE_CONNECTING = 2,
STATE_CONNECTED = 3 }
