/*
 * Drives the level-selection buttons, each identified by its object name. When a numbered button's
 * level is unlocked, it stores the choice in Constants and PlayerPrefs. The selected button pulses
 * in size each physics step. Back and Next tear down the selection screen and spawn the main menu
 * or the loading screen. The selected level defaults to 1 when none was saved.
 */
using UnityEngine;

public class LevelSelectionListener : MonoBehaviour
{
    /// <summary>
    /// Current scale of the pulsing button, which swings between about 1.0 and 1.1.
    /// </summary>
    float x = 1.0f;
    float y = 1.0f;
    bool zoomIn = true;
	
    void Start ()
    {
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevel",0);
        if(Constants.selectedLevel == 0){
             Constants.selectedLevel = 1;
            PlayerPrefs.SetInt("CurrentLevel",1);
        }
    }
	
    void FixedUpdate ()
    {
        // Names shorter than three characters belong to the numbered buttons; the length check
        // keeps names like BackButton away from int.Parse.
        if(gameObject.name.Length <3 && int.Parse(gameObject.name) == Constants.selectedLevel)
        {
             AnimateButton();
        }

    }


    void OnClick()
    {
        switch (gameObject.name)
        {
            case "1":
                // Adding 2 keeps level 1 always open; level 2 needs UnlockedLevels of at least 1,
                // and level 3 at least 2.
                if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 1)
                {
                    PlayerPrefs.SetInt("CurrentLevel",1);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    Constants.scenetoload = 1;
                }
                break;
            case "2":
                if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 2)
                {
                    PlayerPrefs.SetInt("CurrentLevel",2);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    Constants.scenetoload = 2;
                    }
                break;    
            case "3":
                if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 3)
                {
                    PlayerPrefs.SetInt("CurrentLevel",3);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    Constants.scenetoload = 3;
                }
                break;
            case "BackButton":
                InitializeMenu();
                 break;
            case "NextButton":
               InitializeMission();

                 break;
        }
	}
    
    void InitializeMission()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Resources.UnloadUnusedAssets();
        // The loading screen reads scenetoload to pick the scene, so it is set before that screen
        // is spawned.
        Constants.scenetoload = Constants.selectedLevel;
        Instantiate(Resources.Load("Menu/Loading"));
    }

    void InitializeMenu()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);    
        Instantiate(Resources.Load("Menu/MainMenu"));
    }

    void AnimateButton()
    {
            if( zoomIn)
            {
                // The scale grows by 0.009 per step but shrinks by only 0.005, so the pulse rises
                // from 1.0 past 1.1 in about 12 steps and falls back below 1.0 in about 22.
                x += 0.009f;
                y += 0.009f;
            }else{
                x -= 0.005f;
                y -= 0.005f;
            }

        if(x > 1.1f && y>1.1f)
        {
            zoomIn = false;
        
        }else if (x <1.0f && y < 1.0f)
        {
            zoomIn = true;
        }
            transform.localScale = new Vector3(x,y,transform.localScale.z);
    }

}
