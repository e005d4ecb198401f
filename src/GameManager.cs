/*
 * Resets the shared game-state flags in Constants when the scene loads. On start it opens the
 * control-setting or rate-us menu, based on saved preferences. It also keeps the HUD root, so
 * other objects can hide or show it by message.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    private GameObject hudMenu;

    /// <summary>
    /// Awake runs before any Start, so these flags are cleared before other scripts read them in
    /// their Start.
    /// </summary>
    void Awake(){

        Constants.isMissionComplete = false;
        Constants.isGameOver = false;
        Constants.isGamePause= false;

        Constants.totalMissions = 0;

        Constants.steeringInput = 0;
        
        hudMenu = GameObject.FindGameObjectWithTag("HudMenu"); 
    }

	void Start ()
    {
        CheckForControlSetting();
        CheckForRateUs();
	}
	
	void Update ()
	{
	}

    void InitializeLevel()
    {
        // CurrentLevel 2 loads Levels/Level02.
        Instantiate(Resources.Load("Levels/Level0" + PlayerPrefs.GetInt("CurrentLevel", 0)));   
    }
    
    void SetTractorPosition()
    {
        
    }

    void CheckForControlSetting()
    {
        // Until a steering type is saved, the in-game settings menu asks for one.
        if(PlayerPrefs.GetInt("SteeringType", 0) == 0)
        {
            Instantiate(Resources.Load("Menu/SettingMenuGamePlay"));
        }
    }

    void CheckForRateUs()
    {
       // Shown only while the player has not yet rated, and only on even levels such as 0, 2 and
       // 4.
       if(PlayerPrefs.GetInt("RateUsStatus",0) == 0 && PlayerPrefs.GetInt("CurrentLevel",0) % 2 == 0)
       {
           Instantiate(Resources.Load("Menu/RateUsMenu"));
       } 
    }

    void InitializePopUp()
    {
        Invoke("InitializeDescription",1f);
    }

    void InitializeDescription()
    {
        Instantiate(Resources.Load("Menu/Description"));
    }

    void InitializeStartUp()
    {
        Instantiate(Resources.Load("Menu/StartUpDescription"));
    }

    void ActivateGamePlayMode()
    {
    }

    void HideEveryThing()
    {   
        if(hudMenu.activeSelf)
        {
            hudMenu.SetActive(false);        
        }
    }

    void ShowEveryThing()
    {   
        if(!hudMenu.activeSelf)
        {
            hudMenu.SetActive(true);        
        }
    }

}
