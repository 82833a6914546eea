// Stand-in for the Unity engine's UI text (not the engine itself): keeps the text it is given.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
