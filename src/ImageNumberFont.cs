using UnityEngine;
using UnityEngine.UI;

public class ImageNumberFont : MonoBehaviour
{
	public Sprite[] digits;
	public Image[] images;

	// One image a digit; the images left over are off.
	public void SetText(string text)
	{
		for (int i = 0; i < images.Length; i++)
		{
			images[i].enabled = i < text.Length;
			if (i < text.Length)
			{
				images[i].sprite = digits[text[i] - '0'];
			}
		}
	}
}
