// Stand-in for the Unity engine's UI, not the engine itself: texts, images, buttons and sliders
// hold their state; a click reaches a button's onClick only while it is active and interactable.
using System;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform = new RectTransform ();
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite overrideSprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;

		public void Click () {
			if (interactable && enabled && gameObject.activeInHierarchy) {
				onClick?.Invoke ();
			}
		}
	}

	public class Slider : Behaviour {
		float current;
		public float maxValue = 1;

		public float value {
			get { return current; }
			set { current = Mathf.Clamp (value, 0, maxValue); }
		}
	}
}

namespace UnityEngine.EventSystems {
	public class BaseEventData {
		public GameObject selectedObject;
	}
}
