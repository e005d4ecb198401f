/*
 * Turns UI slider values into the shared steering and throttle inputs in Constants. While the
 * steering thumb is not held, steering drifts back to the 0.5 center. The brake zeroes the
 * throttle unless the game is paused, over or complete.
 */
using UnityEngine;

public class InputControls : MonoBehaviour
{
    private Rigidbody target;
    public UISlider accelSlider, steeringSlider;
    /// <summary>
    /// Static, so the HUD listener can set it without a reference; it is reset to false on Start.
    /// </summary>
    public static bool isSteeringPress;

	void Start ()
    {
      isSteeringPress = false; 
	}

	void Update ()
    {
        if(!isSteeringPress)
        {
            // Each frame covers 5 times the frame time of the remaining gap. At 60 fps that is
            // about 8 percent, so the slide slows as it nears center.
            steeringSlider.sliderValue = Mathf.Lerp(steeringSlider.sliderValue, 0.5f, Time.deltaTime * 5);    
            Constants.steeringInput = Mathf.Lerp(Constants.steeringInput, 0.5f, Time.deltaTime * 5); 
        }
        
	}
    void LateUpdate()
    {
    }

    void OnClick()
    {
        switch(gameObject.name)
        {
            case "Brake":
                if(!Constants.isGamePause && !Constants.isGameOver && !Constants.isMissionComplete){ 
			        Constants.accelInput = 0;
			        accelSlider.sliderValue = 0;
                }
		        break;
        }
    }

    public void BrakePress()
    {
        if(!Constants.isGamePause && !Constants.isGameOver && !Constants.isMissionComplete)
        { 
			Constants.accelInput = 0;
            accelSlider.sliderValue = 0;
            GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlayBrakeAudio");
        }
    }

    public void OnSteeringChange() 
	{
		if(steeringSlider != null) { Constants.steeringInput = steeringSlider.sliderValue;}
	}
	
    public void OnAccelChange() 
	{
            
		// A slider value from 0 to 1 maps to a throttle from 0 to 25.
		if(accelSlider != null) { Constants.accelInput = (accelSlider.sliderValue) * 25f;}
	}	
}
