/// <summary>
/// Declares dialog outcome values, two event delegate types and a struct of four uints.
/// </summary>
public enum AndroidDialogResult{
	YES,NO,RATED,REMIND,DECLINED,CLOSED
}

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

internal struct ABCDStruct{
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
