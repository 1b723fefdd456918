// Stand-in for Unity UI (UnityEngine.UI): InputField and Text hold their text only.
namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public string text = "";
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
