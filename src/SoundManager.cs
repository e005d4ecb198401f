/*
 * Holds the game's audio sources and plays them on request; Update keeps the engine loop running
 * only while the game is not over, not paused and not complete. The one-shot methods are private
 * and are reached by name through SendMessage, as MyCarControl does for PlayBlastAudio and
 * PlayWinningAudio.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource trainEngine;
	public AudioSource brakeAudio;
	public AudioSource bgMusic;
	public AudioSource hornAudio;
	public AudioSource bellAudio;
	public AudioSource blastAudio;
	public AudioSource WinningAudio;
	public AudioSource humanHitAudio;
	public AudioSource sirenAudio;

	void Start()
	{
	}

	void Update()
	{
		PlayEngineSound ();
	}

	private void PlayHornSound()
	{
		hornAudio.Play ();
	}
	private void PlayBellSound()
	{
		bellAudio.Play ();
	}

	private void PlayEngineSound()
	{
		if (!Constants.isGameOver && !Constants.isGamePause && !Constants.isMissionComplete) 
		{
			// Plays the engine sound again once a pause is over.
			if (!trainEngine.isPlaying) trainEngine.Play ();
			// Pitch rises with speed and stays between 1 and 1.4: a velocity of 10 gives 1.2, and
			// 20 or more gives 1.4.
			trainEngine.pitch = Mathf.Clamp(1f + TrainController.trainVelocity / 50f, 1f, 1.4f);
		} 
		else 
		{	
			trainEngine.Stop();
		}
	}

	private void PlayWinningAudio()
	{
		WinningAudio.Play ();
	}

	private void PlayBrakeAudio()
	{
		brakeAudio.Play ();
	}

	private void PlayBlastAudio()
	{
		blastAudio.Play ();
	}

	private void PlayHumanHitAudio()
	{
		humanHitAudio.Play ();
	}

	private void PlaySirenSound()
	{
		sirenAudio.Play ();
	}

	private void StopSirenSound()
	{
		sirenAudio.Stop ();
	}

}
