// Stand-in for the Unity engine's UI and event system namespaces: a Text label keeps its text.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	// The scripts import this namespace and use nothing from it.
	public class EventSystem : Behaviour { }
}
