/*
 * Keeps one component alive across scene loads behind a static accessor; it loads a scene
 * asynchronously, then runs an optional callback and removes the UI layer from the main camera.
 */
using UnityEngine;
using System;
using System.Collections;

namespace PriveRia
{
	public class GameMonoHelper   : MonoBehaviour 
	{
		private static GameMonoHelper instance;
		private AsyncOperation asyncOperation;

		void Awake()
		{
			// A later Awake on another instance overwrites this reference.
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		}

		public static GameMonoHelper   GetInstance ()
		{
			return instance;
		}

		public void LoadGameScene(string nextSceneName, Action action)
		{
			StartCoroutine(IELoadGameScene(nextSceneName,action));
		}

		private IEnumerator IELoadGameScene (string nextSceneName, Action action)
		{
			asyncOperation = Application.LoadLevelAsync (nextSceneName);
			while (asyncOperation.isDone == false)
			{
				yield return 0;
			}
			if (action != null) {
				action();
			}
			// Runs after the callback and clears only the UI layer's bit from the culling mask.
			Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer ("UI"));
		}
	}
}
