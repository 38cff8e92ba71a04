// Stand-in for Unity (UnityEngine.UI): the Text and RawImage components (no drawing: they hold what is shown).
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class RawImage : MonoBehaviour
	{
		public Texture texture;
	}
}
