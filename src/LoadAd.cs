using UnityEngine;
using LevelSystem2;

public class LoadAD : MonoBehaviour {
	
	public string[] loadAdSceneNames;
	
    
	void Start () {
        // Invoke finds LoadAd by name, so renaming the method silently stops this delayed call.
        Invoke("LoadAd", 0.5f);
    }
	
	void LoadAd () {
        
    }
}
