/// <summary>
/// Something that loads: how much is done of how much.
/// </summary>
public interface IProgress
{
	long GetLoaded();
	long GetTotal();
}
