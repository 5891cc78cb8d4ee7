// Stand-in for Unity's UI components: a label's text, an image's colour, a button's image.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}
