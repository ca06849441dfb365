using System.Collections.Generic;
using UnityEngine;

// Moves between a shown and a hidden position and stays active, so what it holds can still be found.
public class UITween : MonoBehaviour
{
	public Vector3 showPosition;
	public Vector3 hidePosition;
	static List<UITween> tweens = new List<UITween>();

	void Awake()
	{
		tweens.Add(this);
		transform.localPosition = hidePosition;
	}

	public static void ShowTween(string name)
	{
		Move(name, true);
	}

	public static void HideTween(string name)
	{
		Move(name, false);
	}

	static void Move(string name, bool show)
	{
		tweens.RemoveAll(t => !t);
		foreach (UITween t in tweens)
		{
			if (t.gameObject.name == name)
			{
				t.transform.localPosition = show ? t.showPosition : t.hidePosition;
			}
		}
	}
}
