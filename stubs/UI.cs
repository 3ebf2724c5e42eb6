// Stand-in for UnityEngine.UI (the Unity 4.6 UI): the controls keep their values. The scene's event
// wiring is the host's: it calls the handlers that a click, a toggle or a slider would call.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour { }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    /// <summary>
    /// The value stays within minValue and maxValue, as the engine's slider keeps it.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        float current;
        float max = 1f;
        public float minValue;

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, max); }
        }
    }
}
