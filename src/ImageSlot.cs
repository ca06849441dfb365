/*
 * Fills the object's Image to value over max, so 10 of 20 gives half.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot : MonoBehaviour
{
	public void Init(float max, float value)
	{
		GetComponent<Image>().fillAmount = value / max;
	}
}
