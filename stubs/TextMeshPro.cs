// Stand-in for TextMeshPro's UI text component: it holds the text that the screen shows.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
