using UnityEngine;

public class StartGame : MonoBehaviour 
{
	void Awake()
	{
		// SoundStatus 1 (sound off in the settings) pauses all audio at startup.
		if(PlayerPrefs.GetInt ("SoundStatus", 0) == 1)
		{
			AudioListener.pause = true;
		}
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
