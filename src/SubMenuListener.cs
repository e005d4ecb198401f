using UnityEngine;

public class SubMenuListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		//Unlock next level after current level is beaten
		if(gameObject.name == "NextButton" && PlayerPrefs.GetInt("UnlockedLevels") < PlayerPrefs.GetInt("CurrentLevel") ){
			
			// Raises the unlock count by one only, so it never runs past the level just reached;
			// runs once when the level-complete menu with this button appears.
			PlayerPrefs.SetInt("UnlockedLevels",PlayerPrefs.GetInt("UnlockedLevels") + 1);
			
		}
		
		//Stop game, when in game scene and menu is active
		if(!transform.root.name.Contains("RateUsMenu")){
			
			// Freezes time and audio for every menu except the rating prompt, which must not pause
			// play.
			StopEverything();	
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("HideEveryThing");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {

		// The action is chosen by the button's GameObject name, so renaming a button in the scene
		// silently disables it.
		switch(gameObject.name){

			case "ResumeButton":
				
				Constants.isGamePause = false;
				StartEverything();
				GameObject.FindGameObjectWithTag("GameManager").SendMessage("ShowEveryThing");
				// Only resume destroys the pause menu here; the other buttons rely on the helper
				// methods to remove whichever menu is open.
				Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
				Resources.UnloadUnusedAssets();
				break;
					
			case "RestartButton":
				
				StartEverything();
				RestartGame();
				break;
			
			case "MenuButton":
				
				StartEverything();
				InitializeMainMenu();
				break;
				
			case "NextButton":
				
				StartEverything();
				LoadNextLevel();
				break;
			
			case "LikeButton":
				
				Like();
				break;
			
			case "DisLikeButton":
				
				DisLike();
				break;
				
			default:
				break;	
		}
	}
	
	//Function of Like button
	void Like(){
		
		Application.OpenURL("market://details?id=com.example.game");
		// Any rating answer stores the same status, so the prompt is treated as answered whether
		// the player liked it or not.
		PlayerPrefs.SetInt("RateUsStatus",10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}
	
	//Function of DisLike button
	void DisLike(){
		
		PlayerPrefs.SetInt("RateUsStatus",10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}
	
	//Restart current game
	void RestartGame(){
		
		Time.timeScale = 1;
		
		// Only the first menu found is destroyed; if two of these menus were open at once, the
		// others would remain.
		if(GameObject.FindGameObjectWithTag("PauseMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("GameOverMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
		
		Resources.UnloadUnusedAssets();
		//reload game through the loading screen
		Instantiate(Resources.Load("Menu/Loading"));
		
		
	}
	//Load Main menu scene
	void InitializeMainMenu(){
		
		//Set TimeScale back to normal
		Time.timeScale = 1;
		
		
		if(GameObject.FindGameObjectWithTag("PauseMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("GameOverMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
		Resources.UnloadUnusedAssets();
		// Scene index 0 is taken by the loading prefab as the main menu.
		Constants.scenetoload = 0;
		Instantiate(Resources.Load("Menu/Loading"));
		
	}
	//Load next level
	void LoadNextLevel(){
		
		Time.timeScale = 1;
		
		if(GameObject.FindGameObjectWithTag("PauseMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("GameOverMenu") != null){
			
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
	    Resources.UnloadUnusedAssets();
		
		//Level Increment
		PlayerPrefs.SetInt("CurrentLevel",PlayerPrefs.GetInt("CurrentLevel") + 1);
		
		// Past the last level the counter wraps to 1, e.g. with 10 levels, finishing level 10
		// returns to level 1.
		if(PlayerPrefs.GetInt("CurrentLevel") > Constants.totalLevels){			
			
			PlayerPrefs.SetInt("CurrentLevel",1);
		}
		
		// Gameplay scenes cycle through indices 1 to 3, independent of the level number.
		if(Constants.scenetoload >= 3 ){
			
			Constants.scenetoload = 1;	
		}
		else {
			
			Constants.scenetoload += 1;
		}
		
		//load next level
		Instantiate(Resources.Load("Menu/Loading"));
		
	}
	
	//Function to pause EveryThing
	void StopEverything(){
		
		Time.timeScale = 0;
		AudioListener.pause = true;
	}
	
	//Function to unpause Everything
	void StartEverything(){
		
		Time.timeScale = 1;
				   
		// Audio is unpaused only when the sound setting is 0 (on); otherwise it stays paused after
		// the menu closes.
		if(PlayerPrefs.GetInt("SoundStatus") == 0){
			
			AudioListener.pause = false;
		}	
	}
	
}
