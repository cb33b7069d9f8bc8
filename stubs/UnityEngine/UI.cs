// Stand-in for Unity's UI and scene manager (not rebuilt): the widgets keep their values.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float current;
        float max = 1;

        public float minValue { get; set; }

        public float maxValue
        {
            get => max;
            set { max = value; this.value = current; }
        }

        // Kept within its range, as Unity's slider keeps it.
        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, minValue, max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
