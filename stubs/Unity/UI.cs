// Stand-in for Unity's UI (UnityEngine.UI): the widgets hold the values that the scripts and a
// player's taps set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
    }

    public class Dropdown : Selectable
    {
        public int value;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }
}
