using UnityEngine;

public class ShowFPS : MonoBehaviour {
	private void OnGUI() {
	}

	private void Start() {
		lastInterval = UnityEngine.Time.realtimeSinceStartup;
		frames = 0;
	}

	private void Update() {
	}

	private float lastInterval;
	private int frames;
	public float f_UpdateInterval = 0.5f;

	private float fps;
}
