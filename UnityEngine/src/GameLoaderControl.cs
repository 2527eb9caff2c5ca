/// <summary>
/// The game loader's control, held by MM; no code here calls on it.
/// </summary>
public class GameLoaderControl
{
}
