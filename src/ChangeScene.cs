using UnityEngine;

public class ChangeScene : MonoBehaviour
{
	public static string lastSceneName;
	string scene;

	// Records the scene being left, then loads the next one after that many seconds of game time.
	public static void StartChange(string scene, float seconds)
	{
		lastSceneName = Application.loadedLevelName;
		ChangeScene change = new GameObject("ChangeScene").AddComponent<ChangeScene>();
		change.scene = scene;
		change.Invoke("Change", seconds);
	}

	void Change()
	{
		Loading.LoadScene(scene, "Loading");
	}
}
