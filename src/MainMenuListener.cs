/*
 * Handles main-menu buttons by object name. Play and Settings replace the main menu with another
 * menu prefab, Rate Us and More Apps open store pages, and Music toggles sound. Mute state lives
 * in the MusicStatus preference, where 1 means muted, and is applied through the global listener
 * volume and the button sprites.
 */
using UnityEngine;

public class MainMenuListener : MonoBehaviour
{

    void Awake()
    {
        // Only the music button restores the saved mute state, so the volume is set once per menu
        // load rather than once per button.
        if(gameObject.name == "MusicButton")
        {
            AudioListener.volume = 1.0f;
            if(PlayerPrefs.GetInt("MusicStatus", 0) == 1)
            {
                CheckForSound();
            }
        }
    }

    void Update()
    {
	
    }


    void OnClick()
    {
        switch (gameObject.name)
        {  
            case "PlayButton":
                Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject);
                Instantiate(Resources.Load("Menu/LevelSelection"));
                break;
            case "RateUsButton":
                Application.OpenURL("market://details?id=com.example.train.driver.unstoppable");
                break;
            case "MoreAppsButton":
                Application.OpenURL("market://search?q=pub:Sample+Studio");
                break;
            case "SettingButton":
                Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject);
                 Instantiate(Resources.Load("Menu/SettingMenu"));
                break;
            case "MusicButton":
                ChangeSoundStatus();
                break;
        }
    }

    /// <summary>
    /// Applies the muted look without touching the saved preference, since Awake calls this only
    /// when the preference already says muted.
    /// </summary>
    void CheckForSound()
    {
        AudioListener.volume = 0;
        gameObject.GetComponentInChildren<UISprite>(). spriteName = "musicoff";  
        gameObject.GetComponent<UIButton>().normalSprite = "musicoff";
        gameObject.GetComponent<UIButton>().hoverSprite = "musicoff";
        gameObject.GetComponent<UIButton>().pressedSprite = "musicoff";
    }

    void ChangeSoundStatus()
    {
        // Flips the saved state. 1 (muted) becomes 0 with full volume and "on" sprites; any other
        // value becomes 1 with zero volume and "off" sprites.
        if(PlayerPrefs.GetInt("MusicStatus", 0) == 1)
        {
            AudioListener.volume = 1;
            gameObject.GetComponentInChildren<UISprite>(). spriteName = "musicon";    
            gameObject.GetComponent<UIButton>().normalSprite = "musicon";
            gameObject.GetComponent<UIButton>().hoverSprite = "musicon";
            gameObject.GetComponent<UIButton>().pressedSprite = "musicon";
            PlayerPrefs.SetInt("MusicStatus",0);
        }else{
            AudioListener.volume = 0;
            gameObject.GetComponentInChildren<UISprite>(). spriteName = "musicoff";     
            gameObject.GetComponent<UIButton>().normalSprite = "musicoff";
            gameObject.GetComponent<UIButton>().hoverSprite = "musicoff";
            gameObject.GetComponent<UIButton>().pressedSprite = "musicoff";
            PlayerPrefs.SetInt("MusicStatus",1);       
        }
    }
}
