// Stand-in for the Unity engine's UI (UnityEngine.UI), which no machine here has: Text and Image print
// what they would show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;
        Color tint = new Color(1, 1, 1, 1);

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Print(name, "Text \"" + value?.Replace("\n", "\\n") + "\"");
            }
        }

        public Color color
        {
            get => tint;
            set
            {
                tint = value;
                Engine.Print(name, "Text.color " + value);
            }
        }
    }

    public class Image : Behaviour
    {
        Sprite shown;

        public Sprite sprite
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Print(name, "Image.sprite " + value?.name);
            }
        }
    }
}

// src/ imports these namespaces without using a type from them.
namespace UnityEngine.SceneManagement
{
    internal static class Imported { }
}

namespace UnityEngine.EventSystems
{
    internal static class Imported { }
}
