/// <summary>
/// Sounds AudioControl plays.
/// </summary>
public enum SoundType
{
	Button,
	CarSwap
}
