// Stand-in for Unity UI (UnityEngine.UI graphics, Button, ScrollRect), UnityEngine.Canvas and UnityEngine.Events.UnityEvent.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine {
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		internal readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (var call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.UI {
	public class Graphic : UIBehaviour {
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic {
		public string text { get; set; } = "";
		// 文字数 × 文字の大きさ(14) × 0.6
		public float preferredWidth { get { return (text ?? "").Length * 14 * 0.6f; } }
	}

	public class Image : MaskableGraphic {
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class RawImage : MaskableGraphic {
		public Texture texture { get; set; }
	}

	public class Selectable : UIBehaviour {
		Image targetImage;
		// 指定がなければ同じオブジェクトの Image（エディタが付けるのと同じ）
		public Image image { get { return targetImage ?? GetComponent<Image>(); } set { targetImage = value; } }
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	/// <summary>
	/// An empty component here; Unity's ScrollRect moves its content on drag and scroll.
	/// </summary>
	public class ScrollRect : UIBehaviour { }
}
