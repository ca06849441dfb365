/*
 * Shows progress as the fill of its Image, from 0 empty to 1 full.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LevelSystem2
{
	public class ParkInfo : MonoBehaviour
	{
		public void SetBar(float progress)
		{
			GetComponent<Image>().fillAmount = progress;
		}
	}
}
