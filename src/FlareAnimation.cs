/*
 * Swings a flare back and forth along x without end, because each tween's onComplete starts the
 * opposite tween. Right flares move between -0.4 and 1.0 and left flares between -1.1 and 0,
 * taking three seconds per leg. The tweens ignore time scale, so they keep moving even when time
 * scale is zero.
 */
using UnityEngine;

public class FlareAnimation : MonoBehaviour
{
	void Start ()
	{
        if (gameObject.name.Contains("RightFlare"))
        {
            Right_MoveLeft();
        }
        if (gameObject.name.Contains("LeftFlare"))
        {
            Left_MoveRight();
        }
	}

    void Right_MoveRight()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", 1.0f, "time", 3, "easeType", iTween.EaseType.linear, "onComplete", "Right_MoveLeft","ignoretimescale",true));
    }

    void Right_MoveLeft()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", -0.4f, "time", 3, "easeType", iTween.EaseType.linear, "onComplete", "Right_MoveRight","ignoretimescale",true));
    }

    void Left_MoveRight()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "time", 3, "easeType", iTween.EaseType.linear, "onComplete", "Left_MoveLeft","ignoretimescale",true));
    }
    void Left_MoveLeft()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", -1.1f, "time", 3, "easeType", iTween.EaseType.linear, "onComplete", "Left_MoveRight","ignoretimescale",true));
    }
}
