using UnityEngine;
using System.Collections.Generic;

public class TrainController : MonoBehaviour {

	public Transform[]	waypoints;
	public Transform	currentWayPoint;
	public Transform[]	TrainParts;
	
	public List<Transform>	waypointsArray;
	
	public int[]		counter =new int[4];
	public int			wayPointCounter;
	private Quaternion	rot;
	
	private	bool		isDeadZoneActivated;
	
	public GameObject []	Fire;
	
	public static float	trainVelocity;
	
	// Use this for initialization
	void Start () {
		
		//Train Waypoints Counter Initializting
		counter[0] = 1;
		counter[1] = 1;
		counter[2] = 1;
		counter[3] = 1;
		
		//Waypoints For train
		wayPointCounter = 0;	
		
		//Train velocity
		trainVelocity = 0;
		
		//Dead Zone starts deactivated
		isDeadZoneActivated = false;
		
		//Create Train waypoints system
	    FillList();	
	}
	
	
	/*
	 Rotate train parts including bogies to look at next waypoint of main train head
	 and move them according to main train head
	*/
	
	// Update is called once per frame
	void Update () {
		
		// Stops once the head car runs out of waypoints; the rear cars index the same list and
		// only advance behind the head.
		if(counter[0] == waypointsArray.Count || waypointsArray[counter[0]] == null || Constants.isGameOver){
		
			return;	
		}
							
		// Speed eases toward the input at a rate of half the frame time, so acceleration and
		// braking are gradual.
		trainVelocity = Mathf.Lerp(trainVelocity, Constants.accelInput, Time.deltaTime * 0.5f);
		
		TrainParts[0].position = Vector3.MoveTowards(TrainParts[0].position , waypointsArray[counter[0]].position, trainVelocity * Time.deltaTime);
		TrainParts[1].position = Vector3.MoveTowards(TrainParts[1].position , waypointsArray[counter[1]].position, trainVelocity * Time.deltaTime);
		TrainParts[2].position = Vector3.MoveTowards(TrainParts[2].position , waypointsArray[counter[2]].position, trainVelocity * Time.deltaTime);
		TrainParts[3].position = Vector3.MoveTowards(TrainParts[3].position , waypointsArray[counter[3]].position, trainVelocity * Time.deltaTime);
					
		rot = Quaternion.LookRotation(waypointsArray[counter[0]].position - TrainParts[0].position);
		TrainParts[0].rotation = Quaternion.Slerp(TrainParts[0].rotation, rot, Time.deltaTime * 7);
		
		// Each trailing car faces a child of the car ahead, so those child indices must match the
		// car prefabs' hierarchy.
		TrainParts[1].LookAt(TrainParts[0].GetChild(2).transform);
		TrainParts[2].LookAt(TrainParts[1].GetChild(0).transform);
		TrainParts[3].LookAt(TrainParts[2].GetChild(0).transform);

		// Within 2 units a car switches to its next waypoint; a car moving more than that per
		// frame can still overshoot slightly before turning.
		if(Vector3.Distance(TrainParts[0].position,waypointsArray[counter[0]].position) < 2){
		
			counter[0]++;			
		}
		
		if(Vector3.Distance(TrainParts[1].position,waypointsArray[counter[1]].position) < 2){
			
			counter[1]++;
		}
		if(Vector3.Distance(TrainParts[2].position,waypointsArray[counter[2]].position) < 2){
			
			counter[2]++;
		}
		if(Vector3.Distance(TrainParts[3].position,waypointsArray[counter[3]].position) < 2){
			
			counter[3]++;
		}
		
	}
	
	/*
		We have four traincar sections. 
	 	Here we are taking the available points below the parent transform of the railway track
	 	and adding them to the waypoint list, skipping those named "original". 
	 	
	*/
	
	public void FillList(){
		
		waypointsArray = new List<Transform>();
			
		// Index 0 is the parent itself, since GetComponentsInChildren includes it, so the loop
		// starts at 1.
		for(int	i = 1; i < waypoints[wayPointCounter].GetComponentsInChildren<Transform>().Length; i++){
			
			if(!waypoints[wayPointCounter].GetComponentsInChildren<Transform>()[i].name.Contains("original")){
				
				waypointsArray.Add(waypoints[wayPointCounter].GetComponentsInChildren<Transform>()[i]);
			}
 		
		}
	}
	
	//Function to activate front fire
	public void ActivateFire(){
		
		Fire[0].SetActive(true);
		Fire[1].SetActive(true);
	}
}
