// Stand-in for NGUI's widgets, with only the members that src/ and the scenes use; written
// from those callers, not NGUI's code. Touches come as OnClick and OnPress messages from the host.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;
}

public class UIImageButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;
}

// Sends functionName to eventReceiver when its value changes, and once when it starts.
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName;
    float current;

    public float sliderValue
    {
        get => current;
        set
        {
            value = Mathf.Clamp01(value);
            if (value == current) return;
            current = value;
            Notify();
        }
    }

    void Start() => Notify();

    void Notify()
    {
        if (eventReceiver) eventReceiver.Send(functionName, current, false);
    }
}

// Sends functionName to target on the click or the press, as a scene wires it.
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress }

    public GameObject target;
    public string functionName;
    public Trigger trigger;

    void OnClick()
    {
        if (trigger == Trigger.OnClick) target.Send(functionName, gameObject, false);
    }

    void OnPress(bool isPressed)
    {
        if (isPressed && trigger == Trigger.OnPress) target.Send(functionName, gameObject, false);
    }
}
