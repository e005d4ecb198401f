/*
 * Shows trainVelocity times five, rounded down: 3.9 displays 19.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour 
{
	public UILabel speed;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		speed.text = string.Empty + Mathf.FloorToInt(TrainController.trainVelocity * 5f);
	}
}
