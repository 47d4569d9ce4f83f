// Stand-in for Unity's UI (UnityEngine.UI): the members of Text and Button that the scripts use.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
