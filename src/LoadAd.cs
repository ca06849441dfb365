/*
 * Half a second after start, shows an interstitial ad only if the loaded scene's name is listed in
 * loadAdSceneNames.
 */
using UnityEngine;
using LevelSystem2;

public class LoadAD : MonoBehaviour {
	
	public string[] loadAdSceneNames;
	
    
	void Start () {
        Invoke("LoadAd", 0.5f);
    }
	
	void LoadAd () {
        if (System.Array.IndexOf(loadAdSceneNames, Application.loadedLevelName) >= 0)
        {
            SDKManager.Instance().ShowInterstitial();
        }
    }
}
