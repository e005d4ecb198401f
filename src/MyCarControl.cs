/*
 * Drives the train's reactions to trigger volumes and keeps it from tipping over. Update resets an
 * excessive roll every frame. OnTriggerEnter handles turn markers, dead ends and station arrival,
 * OnTriggerStay stops the train at a station, and OnTriggerExit fails the level when a station is
 * passed without stopping. The stationStop flag links these three callbacks: it is set on entering
 * a station and cleared on stopping there. Outcomes go out through Constants flags and SendMessage
 * calls to objects tagged SoundManager, GameManager and MainCamera, and menus load after a delay.
 */
using UnityEngine;

public class MyCarControl : MonoBehaviour
{
	public GameObject parkingProgress;
	private float progressFactor;
	private float angleProgress;
	bool stationStop;
	void Start()
	{
		 stationStop = false;
	}
	
	
	void Update()
	{
		CheckForRespawn ();
	}


	/// <summary>
	/// eulerAngles.z lies between 0 and 360, so the two tests reset the roll only when it is
	/// between 70 and 290 degrees; a roll of 100 becomes 0, while 300 (a tilt of 60 the other way)
	/// is left alone.
	/// </summary>
	private void CheckForRespawn()
	{
		if(transform.eulerAngles.z > 70f)
		{
			if (transform.eulerAngles.z < 290f) 
			{
				transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
			} 
		}

	}
	void OnTriggerEnter(Collider collider)
	{
		Debug.LogError ("Trigger" + collider.name);
		if (collider.gameObject.name.Contains ("Turn")) 
		{
			// wayPointCounter rises on every turn marker, even when the steering picks neither
			// branch below.
			GetComponent<TrainController> ().wayPointCounter++;
			if(collider.name.Contains ("Right"))
			{
				// The waypoint list is rebuilt only when steering input is above 0.75 on a Right
				// marker or below 0.25 on a Left one; input between 0.25 and 0.75 keeps the
				// current list.
				if(Constants.steeringInput > 0.75f)
				{
					GetComponent<TrainController> ().waypointsArray.Clear ();
					GetComponent<TrainController> ().FillList ();
					GetComponent<TrainController>().counter[0] = 1;
					GetComponent<TrainController>().counter[1] = 1;
					GetComponent<TrainController>().counter[2] = 1;
					GetComponent<TrainController>().counter[3] = 1;
				}
			}

			if(collider.name.Contains ("Left"))
			{
				if(Constants.steeringInput < 0.25f)
				{
					
					GetComponent<TrainController> ().waypointsArray.Clear ();
					GetComponent<TrainController> ().FillList ();
					GetComponent<TrainController>().counter[0] = 1;
					GetComponent<TrainController>().counter[1] = 1;
					GetComponent<TrainController>().counter[2] = 1;
					GetComponent<TrainController>().counter[3] = 1;
				}
			}

			// Destroying the marker makes each turn trigger act only once.
			Destroy(collider.gameObject);

		}

		if (collider.gameObject.name.Contains ("DeadEnd")) 
		{
			Constants.isGameOver = true;
			// Unparenting the four parts, removing their joints and making their bodies
			// non-kinematic hands them to physics, and the 50 degree roll tips each rear part
			// over.
			GetComponent<TrainController> ().TrainParts [0].parent = null;
			GetComponent<TrainController> ().TrainParts [1].parent = null;
			GetComponent<TrainController> ().TrainParts [2].parent = null;
			GetComponent<TrainController> ().TrainParts [3].parent = null;
			GetComponent<TrainController> ().TrainParts [0].gameObject.AddComponent<Rigidbody> ();
			Destroy (GetComponent<TrainController> ().TrainParts [1].GetComponent<FixedJoint> ());
			GetComponent<TrainController> ().TrainParts [1].GetComponent<Rigidbody> ().isKinematic = false;
			GetComponent<TrainController> ().TrainParts [1].localEulerAngles = new Vector3 (GetComponent<TrainController> ().TrainParts [1].localEulerAngles.x, GetComponent<TrainController> ().TrainParts [1].localEulerAngles.y, 50f);
			Destroy (GetComponent<TrainController> ().TrainParts [2].GetComponent<ConfigurableJoint> ());
			GetComponent<TrainController> ().TrainParts [2].GetComponent<Rigidbody> ().isKinematic = false; 
			GetComponent<TrainController> ().TrainParts [2].localEulerAngles = new Vector3 (GetComponent<TrainController> ().TrainParts [2].localEulerAngles.x, GetComponent<TrainController> ().TrainParts [2].localEulerAngles.y, 50f);
			Destroy (GetComponent<TrainController> ().TrainParts [3].GetComponent<ConfigurableJoint> ());
			GetComponent<TrainController> ().TrainParts [3].GetComponent<Rigidbody> ().isKinematic = false; 
			GetComponent<TrainController> ().TrainParts [3].localEulerAngles = new Vector3 (GetComponent<TrainController> ().TrainParts [3].localEulerAngles.x, GetComponent<TrainController> ().TrainParts [3].localEulerAngles.y, 50f);
			GetComponent<TrainController>().ActivateFire();
			// Reason 2 makes the failed menu keep its WrongWay label.
			Constants.gameOverReason = 2;
			GameObject.FindGameObjectWithTag ("SoundManager").gameObject.SendMessage ("PlayBlastAudio");
			GameOver();
		}

		if (collider.gameObject.name.Contains ("Station")) {
			stationStop = true;
		}

	}

	void OnTriggerStay(Collider collider)
	{
		Debug.LogError ("Trigger" + collider.name);
		if (collider.gameObject.name.Contains ("Station")) 
		{
			// The stop happens only once speed drops below 5 inside the station, and clearing
			// stationStop keeps it from repeating while the train stays in the trigger.
			if (TrainController.trainVelocity < 5f)
			{
				if (stationStop) 
				{
					TrainController.trainVelocity = 0f;
					stationStop = false;
					if(collider.name.Contains("Last"))
					{
						MissionComplete();
					}
					else
					{
						StopOnStation ();
						// StartPlayerAgain restores the normal camera and interface four seconds
						// later.
						Invoke ("StartPlayerAgain", 4f);
					}
				}
			}
		}

	}

	void OnTriggerExit(Collider collider)
	{
		// If stationStop is still true here, the train left the station without ever slowing below
		// 5.
		if (collider.gameObject.name.Contains ("Station") && stationStop) {
			Constants.gameOverReason = 3;
			Invoke ("GameOver", 1f);
		}
	}

	private void MissionComplete()
	{
		// Resetting the time scale to 1 lets the delayed Invoke below run, since Invoke waits in
		// scaled time.
		Time.timeScale = 1;
		GameObject.FindGameObjectWithTag("COM").transform.localEulerAngles = new Vector3( 0, 40, 0);
		Constants.isMissionComplete = true;
		GameObject.FindGameObjectWithTag ("SoundManager").gameObject.SendMessage ("PlayWinningAudio");
		Invoke ("LoadMissionCompleteGUI", 2f);
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("HideEveryThing");
	}

	private void StopOnStation()
	{
		GameObject.FindGameObjectWithTag ("MainCamera").SendMessage ("ActivateStationCamera");
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("HideEveryThing");
	}

	private void StartPlayerAgain()
	{
		GameObject.FindGameObjectWithTag ("MainCamera").SendMessage ("ActivateNormalCamera");
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("ShowEveryThing");
	}

	void LoadMissionCompleteGUI()
	{
		Instantiate (Resources.Load ("Menu/LevelClearMenu"));
	}

	void GameOver()
	{
		Constants.isGameOver = true;
		Invoke ("LoadGameOverGUI", 2f);
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("HideEveryThing");
	}
	
	void LoadGameOverGUI()
	{
		Instantiate (Resources.Load ("Menu/LevelFailedMenu"));
	}
} 
