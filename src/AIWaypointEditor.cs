/*
 * Holds public settings for creating waypoints: a material, a batch flag and naming strings.
 */
using UnityEngine;

public class AIWaypointEditor : MonoBehaviour {
	
	public Material waypointMaterial;
	public bool batchCreating;
	
	public string folderName = "Waypoints";
	public string preName = "Waypoint";
}
