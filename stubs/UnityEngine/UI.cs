// Stand-in for Unity's UI (UnityEngine.UI): the text, button and image that the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image;
    }
}
