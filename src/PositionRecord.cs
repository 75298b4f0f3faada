/// <summary>
/// Plain data holder pairing a Unity position vector with integer time, delay and state.
/// </summary>
public class PositionRecord
{
	public UnityEngine.Vector3 Position;

	public int Time;

	public int Delay;

	public int State;
}
