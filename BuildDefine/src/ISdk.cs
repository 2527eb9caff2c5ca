/// <summary>
/// What the start asks of the platform SDK.
/// </summary>
public interface ISdk
{
	void Init();
}
