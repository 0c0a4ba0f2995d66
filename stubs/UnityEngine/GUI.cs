// Stand-in for Unity's immediate-mode GUI, GUIText and GUITexture (Unity is the host engine and is
// not rebuilt here). Nothing is drawn: Box, Label and Button record their text in Host.GuiTexts,
// and Button is true on the frame after the host clicked its text.
namespace UnityEngine
{
    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin;

        // Nothing is drawn, so a group has nothing to offset.
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }

        public static void Box(Rect position, string text) { Draw(text); }
        public static void Label(Rect position, string text) { Draw(text); }

        public static bool Button(Rect position, string text)
        {
            Draw(text);
            if (Host.click != text)
                return false;
            Host.click = null;
            return true;
        }

        static void Draw(string text)
        {
            if (text != "")
                Host.GuiTexts.Add(text);
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }
}
