using UnityEngine;

public class Timer : MonoBehaviour {
	
	public float GameStartTime;
	float minutes;
	float seconds;
	float fraction;
	bool isTimeUp;
	int currentLevelTime;
	public UILabel timerLabel;

	// Use this for initialization
	void Start () {
		
		isTimeUp = false;
		
		//Time per level depends on the levels.
		currentLevelTime = Constants.timePerLevel[PlayerPrefs.GetInt("CurrentLevel") - 1];
	}
	
	// Update is called once per frame
	void FixedUpdate () {
			
	}
		
	void Update(){
		
		if(!Constants.isGameOver && !Constants.isMissionComplete && !Constants.isGamePause && !isTimeUp){
			
			//Count Down
			CountDown();
			
			//game over
			if(GameStartTime < 1){
				
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("GameOver");
				timerLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
				
				Constants.gameOverReason	=	1;
				isTimeUp = true;
	
			}
		
		}
		
	}
	
	void CountDown(){
		
		// Remaining time is level time minus time since load; Abs keeps it positive, so past zero
		// it would count back up, which the caller stops by ending at under 1 second.
		GameStartTime = Mathf.Abs(Time.timeSinceLevelLoad - currentLevelTime);

		//convert GameStartTime into a time value
		minutes = Mathf.FloorToInt(GameStartTime / 60);
		seconds = Mathf.FloorToInt(GameStartTime % 60);
		// Hundredths of a second, e.g. 75.4321 gives 43.
		fraction = Mathf.FloorToInt(GameStartTime * 100 % 100);
			 			
		//update GUI
		timerLabel.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
		
	}
}
