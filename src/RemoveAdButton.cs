/*
 * Button that grays itself out when the interstitial flag is off. When the flag is on, releasing
 * it restores TimeManager.scale and switches to the Shop scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RemoveAdButton : MonoBehaviour, IPointerUpHandler {

	// Use this for initialization
	void Start () {
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            this.GetComponent<UnityEngine.UI.Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }
	}
	
	public void OnPointerUp(PointerEventData eventData){
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            return;
        }
        TimeManager.scale = 1.0f;
        ChangeScene.StartChange("Shop", 2);
	}
}
