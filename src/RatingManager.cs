/*
 * Hides two of the three failure labels on the level failed menu so that only the one matching
 * Constants.gameOverReason stays: 1 keeps TimeOut, 2 keeps WrongWay and 3 keeps StationMissed,
 * while any other value hides none.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour
{
	void Start () 
	{
		if (gameObject.name.Contains ("LevelFailedMenu")) 
		{
			if(Constants.gameOverReason == 1)
			{
				GameObject.FindGameObjectWithTag("WrongWay").SetActive(false);
				GameObject.FindGameObjectWithTag("StationMissed").SetActive(false);
			}
			else if(Constants.gameOverReason == 2)
			{
				GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);
				GameObject.FindGameObjectWithTag("StationMissed").SetActive(false);
			}
			else if(Constants.gameOverReason == 3)
			{
				GameObject.FindGameObjectWithTag("WrongWay").SetActive(false);
				GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);
			}
		}


	}

	void Update () 
	{
	}
}
