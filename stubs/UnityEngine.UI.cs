// Stand-in for Unity's UI text element: it holds the text that a scene shows.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
