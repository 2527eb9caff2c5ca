/// <summary>
/// Network the device is on, as the platform reports it (DefaultSdk.GetNetType).
/// </summary>
public enum NetType
{
	None = 0,
	Wifi = 1,
	TwoG = 2,
	ThreeG = 3,
}
