/// <summary>
/// Plain data holder with a frames string and integer delay and state, no behavior.
/// </summary>
public class NameRecord
{
	public string Frames;

	public int Delay;

	public int State;
}
