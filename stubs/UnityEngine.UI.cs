// Stand-in for the Unity engine's UI (UnityEngine.UI), not the engine itself: only the members
// that the scripts in src/ call.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
