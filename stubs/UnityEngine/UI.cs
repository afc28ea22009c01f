// Stand-in for Unity's UI (Text, Image) and its event system (the object a tap went to).
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The UI object the last tap went to; null after a tap on the play area.</summary>
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}
