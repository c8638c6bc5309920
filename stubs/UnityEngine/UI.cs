// Stand-in for the Unity engine's UI (namespace UnityEngine.UI), not a rebuild: only what src/ calls.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool interactable = true;
	}

	public class Image : Component {
		public Transform rectTransform { get { return transform; } }
	}
}
