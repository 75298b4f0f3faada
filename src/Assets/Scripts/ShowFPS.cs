/*
 * Counts frames in Update and, once more than f_UpdateInterval seconds of real time pass, averages
 * them into the FPS figure that OnGUI draws.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {
	private void OnGUI() {
		GUI.Label(new Rect(0, 100, 200, 200), "FPS:" + fps.ToString("f2"));
	}

	private void Start() {
		lastInterval = UnityEngine.Time.realtimeSinceStartup;
		frames = 0;
	}

	private void Update() {
		++frames;
		if (UnityEngine.Time.realtimeSinceStartup > lastInterval + f_UpdateInterval) {
			// For example, 31 frames over 0.52 s gives about 59.6.
			fps = frames / (UnityEngine.Time.realtimeSinceStartup - lastInterval);
			frames = 0;
			lastInterval = UnityEngine.Time.realtimeSinceStartup;
		}
	}

	private float lastInterval;
	private int frames;
	public float f_UpdateInterval = 0.5f;

	private float fps;
}
