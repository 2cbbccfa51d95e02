// A plain stand-in for Unity's UI controls (namespace UnityEngine.UI): only the values the game's
// scripts set, kept for the host to read; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}
}
