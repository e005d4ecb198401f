// Stand-in for Unity's UI Slider (UnityEngine.UI): a value clamped to its range.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue = 0, maxValue = 1;
        float current;

        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}
