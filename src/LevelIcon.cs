using UnityEngine;

/// <summary>
/// Shows one level button in the level picker, either locked or with its number and earned stars,
/// and starts that level when clicked while unlocked.
/// </summary>
public class LevelIcon : MonoBehaviour {
	public UnityEngine.UI.Text levelText;
	public ImageNumberFont levelNumberText;
	public UnityEngine.UI.Image lockimage;
	public UnityEngine.UI.Image[] stars;
	public UnityEngine.UI.Image star;
	public Sprite lightStar;
	public Sprite darkStar;
	public int level;
	public int starCount;
	public bool islock;

	void Start () {
	
	}
	[ContextMenu("SetLock")]
	public void SetLock()
	{
		islock = true;
		lockimage.enabled = true;
		levelText.enabled = false;
		// When an image-number font is assigned, it replaces the plain text, which stays disabled.
		if(levelNumberText!=null)
		{
			levelNumberText.SetText("");
			levelText.enabled=false;
		}
		for (int i = 0; i < stars.Length; i++) {
			stars [i].enabled = false;
		}
	}

	[ContextMenu("SetUnLock")]
	public void SetUnLock()
	{
		islock = false;
		lockimage.enabled = false;
		star.transform.localScale = Vector3.one;
		levelText.enabled = true;
		levelText.text = "" + level;
		if(levelNumberText!=null)
		{
			levelNumberText.SetText(levelText.text);
			levelText.enabled = false;
		}
		// Lights the first starCount stars and darkens the rest; for example, starCount 2 with
		// three stars gives light, light, dark.
		for (int i = 0; i < stars.Length; i++) {
			stars [i].enabled = true;
			if (i<starCount) {
				stars [i].sprite = lightStar;
			} else {
				stars [i].sprite = darkStar;
			}
		}
	}
	[ContextMenu("OnClick")]
	public void OnClick()
	{
		MasterAudio.PlaySound("Menu_Click01");
		// Locked icons only play the click sound. Unlocked ones store the level in user data,
		// start the level load and log a PlayLevel analytics event labelled Level plus the number.
		if (islock==false) {
			Main.Sington().GetUserData().nowlevel=level;
			Loading.LoadGameLevel();
			GoogleAnalyticsV4.instance.LogEvent("PlayLevel","Level"+level,"money",0);
		}
	}
	void Update () {
	
	}
}
