// Stands in for the Unity engine's TextAsset: the text of a bundled file.
namespace UnityEngine
{
	public class TextAsset
	{
		public string text;
	}
}
