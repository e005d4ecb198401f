using UnityEngine;

public class StartGame : MonoBehaviour 
{
	void Awake()
	{
		// MusicStatus 1 mutes all audio at startup.
		if(PlayerPrefs.GetInt ("MusicStatus", 0) == 1)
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
