using UnityEngine;

public class Loading : MonoBehaviour
{
	static string nextScene;

	// The loading scene comes first; its Loading component then loads the scene asked for.
	public static void LoadScene(string scene, string loadingScene)
	{
		nextScene = scene;
		Application.LoadLevel(loadingScene);
	}

	public static void LoadGameLevel()
	{
		LoadScene("Level" + Main.Sington().GetUserData().nowlevel, "Loading");
	}

	void Start()
	{
		Application.LoadLevel(nextScene);
	}
}
