// Engine stand-in: the UI components that the scripts use. Text lays out wrapped lines from the width
// and font size that the scene sets: a full-width character takes fontSize, any other half of it.

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public float width = 160;

        public float preferredHeight
        {
            get
            {
                int lines = 0;
                foreach (string paragraph in text.Split('\n'))
                {
                    float x = 0;
                    lines++;
                    foreach (char ch in paragraph)
                    {
                        float w = ch >= 0x2E80 ? fontSize : fontSize * 0.5f;
                        if (x + w > width && x > 0)
                        {
                            lines++;
                            x = 0;
                        }
                        x += w;
                    }
                }
                return text.Length == 0 ? 0 : lines * fontSize;
            }
        }

        internal override string Describe() { return enabled && text.Length > 0 ? "Text \"" + text + "\"" : null; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        internal override string Describe() { return enabled ? "Image " + (sprite == null ? "none" : sprite.name) : null; }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;

        internal override string Describe()
        {
            WebCamTexture cam = texture as WebCamTexture;
            return "RawImage " + (cam != null ? cam.deviceName + (cam.isPlaying ? " playing" : " stopped") : texture == null ? "none" : texture.name);
        }
    }

    public class Scrollbar : Behaviour
    {
        public float value;

        internal override string Describe() { return "Scrollbar " + value; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Transform content;
    }
}

namespace UnityEngine.SceneManagement
{
    // Named by the scripts' using directives; nothing in it is called.
    internal static class SceneManager { }
}
