/*
 * Loads a scene by name synchronously through SceneManager, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChapterSelection : MonoBehaviour {
	public void SwitchTo (string SceneName) {
		SceneManager.LoadScene(SceneName);
	}
}
