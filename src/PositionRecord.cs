public class PositionRecord
{
	public UnityEngine.Vector3 Position;

	public int Health;

	public int Level;

	public int Score;
}
