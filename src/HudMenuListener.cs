/*
 * Handles taps on HUD buttons and picks the action from the button object's name: pausing,
 * switching camera, or forwarding horn, bell and door requests by message to tagged managers. It
 * also toggles a siren sound along with matching button sprites. Presses on the steering thumb go
 * into InputControls, so that script stops re-centering the wheel while the thumb is held.
 */
using UnityEngine;

public class HudMenuListener : MonoBehaviour
{
    private bool sirenStatus;

	void Start ()
    {
	
	}

	void Update ()
    {
	
	}

    void OnClick()
    {
        switch (gameObject.name)
        {
            case "PauseButton":
                // Pause is refused once the game is already paused, over or complete, so a second
                // pause menu is never spawned.
                if(!Constants.isGamePause && !Constants.isGameOver && !Constants.isMissionComplete){ PauseGame(); }

                break;
            case "CameraButton":
                GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("ChangeCamera");
                Debug.LogError("CameraChanged");
                break;
            case "ActivateDoorButton":
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("ActivateGamePlayMode");
                break;
            case "HornButton":
                GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlayHornSound");
                break;
            case "BellButton":
                GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlayBellSound");
                break;
        }
    }

    void PauseGame()
    {
       Constants.isGamePause = true;
       // Only the shared flag is set here; this method does not stop time itself.
       Instantiate(Resources.Load("Menu/PauseMenu"));
    }

    void UpdateSirenSound()
    {
       
        // sirenStatus starts false, so the first call turns the siren on and each later call flips
        // it.
        if(sirenStatus)
        {
            GameObject.FindGameObjectWithTag("SoundManager").SendMessage("StopSirenSound"); 
            gameObject.GetComponentInChildren<UISprite>().spriteName = "sirenoff";  
            gameObject.GetComponent<UIImageButton>().normalSprite = "sirenoff";
            gameObject.GetComponent<UIImageButton>().hoverSprite = "sirenoff";
            gameObject.GetComponent<UIImageButton>().pressedSprite = "sirenoff";
            sirenStatus = false;
        }else{
            GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlaySirenSound");
            gameObject.GetComponentInChildren<UISprite>().spriteName = "sirenon";
            gameObject.GetComponent<UIImageButton>().normalSprite = "sirenon";
            gameObject.GetComponent<UIImageButton>().hoverSprite = "sirenon";
            gameObject.GetComponent<UIImageButton>().pressedSprite = "sirenon";
            sirenStatus = true;
        }

    }
    
    void OnPress(bool press)
    {
        if(gameObject.name == "SteeringThumb")
        {
            // True while the thumb is held and false on release; InputControls eases steering back
            // to center only while this is false.
            InputControls.isSteeringPress = press;
        }   
    }
}
