/*
 * Handles clicks for the settings menu buttons and picks its behavior from the object's name.
 * Sound is stored in the PlayerPrefs key SoundStatus (1 means muted, default 0) and steering in
 * SteeringType (1 for UseArrow, 2 for UseSteering). Each button reads these when it is created so
 * that its sprite and the shared highlighter match the saved choice. When the menu's root is named
 * SettingMenuGamePlay, opening it freezes time, and picking a steering type unfreezes it and
 * closes the menu.
 */
using UnityEngine;

public class SettingMenuListener : MonoBehaviour 
{
	
	Transform highLighter;

	void Awake()
	{
		// Only the sound button reacts here, showing the muted state when SoundStatus is 1.
		if (PlayerPrefs.GetInt("SoundStatus",0) == 1 && gameObject.name.Contains("SoundButton") ) 
		{
			CheckForSound();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	  highLighter = GameObject.FindGameObjectWithTag("SettingHighLighter").transform;
	  ChangeHighLighterPosition();

	  if (gameObject.transform.root.gameObject.name.Contains ("SettingMenuGamePlay")) {
			Time.timeScale = 0f;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Debug.LogError ("Status  " + AudioListener.pause);
	
	}

	

	
	void OnClick ()
	{
		switch (gameObject.name)

		{


		case "SettingBackButton":

			Destroy(GameObject.FindGameObjectWithTag("SettingMenu").gameObject);
			// A main menu is created only if none exists, so leaving the settings never opens a
			// second one.
			if(GameObject.FindGameObjectWithTag("MainMenu") == null)
			{
				Instantiate(Resources.Load ("Menu/MainMenu"));
			}

			break;

		case "SoundButton":
			ChangeSoundStatus();
			break;
			
		case "UseArrow":
			PlayerPrefs.SetInt ("SteeringType", 1);
			ChangeHighLighterPosition ();
			if(gameObject.transform.root.gameObject.name.Contains ("SettingMenuGamePlay"))
			{
				Time.timeScale = 1f;
				Destroy(GameObject.FindGameObjectWithTag("SettingMenuGamePlay").gameObject);
			}

			break;
			
		case "UseSteering":
			PlayerPrefs.SetInt ("SteeringType", 2);
			ChangeHighLighterPosition ();
			if(gameObject.transform.root.gameObject.name.Contains ("SettingMenuGamePlay"))
			{
				Time.timeScale = 1f;
				Destroy(GameObject.FindGameObjectWithTag("SettingMenuGamePlay").gameObject);
			}
			break;
			
		default:
			break;
		}
		
	}

	private void ChangeHighLighterPosition()
	{
		// Only the button that matches the saved type moves the highlighter, so with no type saved
		// (default 0) the highlighter stays where it is.
		if (PlayerPrefs.GetInt ("SteeringType", 0) == 1 && gameObject.name.Contains ("UseArrow")) 
		{
			highLighter.position = transform.position;
		}
		else if(PlayerPrefs.GetInt ("SteeringType", 0) == 2 && gameObject.name.Contains ("UseSteering"))
		{
			highLighter.position = transform.position;
		}

	}

	private void CheckForSound()
	{
		AudioListener.pause = true;
		gameObject.GetComponentInChildren <UISprite> ().spriteName = "soundoff";
		gameObject.GetComponent <UIImageButton>().normalSprite = "soundoff";
		gameObject.GetComponent <UIImageButton>().hoverSprite = "soundoff";
		gameObject.GetComponent <UIImageButton>().pressedSprite = "soundoff";
	}

	private void ChangeSoundStatus()
	{
		// The two branches toggle the value between 1 and 0 and set the audio and every button
		// sprite to match; a stored value other than 0 or 1 makes the click do nothing.
		if (PlayerPrefs.GetInt ("SoundStatus", 0) == 1) 
		{
			AudioListener.pause = false;
			gameObject.GetComponentInChildren <UISprite> ().spriteName = "soundon";
			gameObject.GetComponent <UIImageButton>().normalSprite = "soundon";
			gameObject.GetComponent <UIImageButton>().hoverSprite = "soundon";
			gameObject.GetComponent <UIImageButton>().pressedSprite = "soundon";
			PlayerPrefs.SetInt ("SoundStatus", 0);
		} 
		else if (PlayerPrefs.GetInt ("SoundStatus", 0) == 0) 
		{
			AudioListener.pause = true;
			gameObject.GetComponentInChildren <UISprite> ().spriteName = "soundoff";
			gameObject.GetComponent <UIImageButton>().normalSprite = "soundoff";
			gameObject.GetComponent <UIImageButton>().hoverSprite = "soundoff";
			gameObject.GetComponent <UIImageButton>().pressedSprite = "soundoff";
			PlayerPrefs.SetInt ("SoundStatus", 1);
		}
		
	}
}
