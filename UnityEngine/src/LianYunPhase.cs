/// <summary>
/// Launch steps the channel report sends, in launch order (the number is sent as phase_num).
/// Done is not sent: it marks the report as finished for good.
/// </summary>
public enum LianYunPhase
{
	Start = 1,
	Loading = 2,
	Done = 3,
}
