/*
 * Pauses game time while a tip is shown. After a one-second delay, a click dismisses it, restores
 * the time scale and optionally loads the next tip prefab by Resources path.
 */
using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour {
	public bool readOver = false;
    public string nextTip = string.Empty;

	// Use this for initialization
	void Start () {
		// The delay keeps an early click from dismissing the tip before it can be read.
		DOVirtual.DelayedCall (1.0f, ReadOver);
		TimeManager.scale = 0.0f;
	}

	void ReadOver(){
		readOver = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (readOver) {
			if (Input.GetMouseButtonDown(0)){
				Destroy(gameObject);
				TimeManager.scale = 1.0f;

                if (nextTip != string.Empty)
                {
                    Object.Instantiate(Resources.Load(nextTip));
                }
			}
		}
	}
}
