/*
 * Swaps the red and blue light objects every 0.2 seconds of level time, starting 0.2 seconds after
 * Start with blue on; lightLength comes from redLights, so blueLights needs at least that many
 * entries.
 */
using UnityEngine;

public class Siren : MonoBehaviour
{
	public GameObject[] redLights; 
	public GameObject[] blueLights;

	private int lightLength;
	private float animatedTime;
	private bool lightStatus;
	private int i;

	void Start()
	{
		animatedTime =  Time.timeSinceLevelLoad + 0.2f;
		lightLength = redLights.Length;
		lightStatus = false;
	}

	void Update()
	{
		if(Time.timeSinceLevelLoad > animatedTime)
		{
			for(i=0; i<lightLength; i++)
			{
				if(lightStatus)
				{
					redLights[i].SetActive(true);
					blueLights[i].SetActive(false);
				}
				else
				{
					redLights[i].SetActive(false);
					blueLights[i].SetActive(true);
				}
			}

			animatedTime = Time.timeSinceLevelLoad + 0.2f;
			lightStatus = !lightStatus;
		}

	}
}
