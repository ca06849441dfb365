// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems): texts and images hold what they show.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public void SetNativeSize() { }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
