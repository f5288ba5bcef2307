/// <summary>
/// Lists daily, weekly and all-time board spans, numbered zero to two.
/// </summary>
public enum GPBoardTimeSpan { TIME_SPAN_DAILY = 0,
TIME_SPAN_WEEKLY = 1,
TIME_SPAN_ALL_TIME = 2 }
