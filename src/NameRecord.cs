public class NameRecord
{
	public string Label;

	public int Level;

	public int Score;
}
