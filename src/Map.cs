/*
 * Draws a minimap with a pointer for the player's character plus one spawned pointer per tagged
 * target. Each pointer is placed from its object's world x and z and rotated from the object's
 * heading. ShowTargets fills two lists that share indices and writes each index into the target's
 * name, so ShowMap and DeleteMapPointer rely on it having run first. Targets tagged Thief, Target
 * and ParkingLot are counted into Constants.totalMissions.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map : MonoBehaviour
{
    public Transform map;

    public Transform pointer;

    GameObject[] targets;

    List<GameObject> targetsList;

    float scalingFactorX, scalingFactorY;

    public List<Transform> mapTransformList;
    /// <summary>
    /// Matches mapTransformList by index: entry i is the world object that pointer i follows.
    /// </summary>
    public static List< Transform> targetsTransformList;

    Vector2 screenPos;

    string targetPointerName;
    
    public Camera camera;

    Transform player;

    void Start()
    {
        targetsTransformList = new List<Transform>();

        // The tracked object is the Cop-tagged one; ActivatePlayerCar sets it to the Player-tagged
        // object instead.
        ActivatePlayerCharacter();

        // World units per map unit on both axes.
        scalingFactorX = 2.62f;
        scalingFactorY = 2.62f;

        ShowTargets();
    }

    void Update()
    {
        if(!Constants.isMissionComplete && !Constants.isGameOver)
        {
         ShowMap();
        }

    }

    public void ShowTargets()
    {
        Transform parent = pointer.parent;
        int count = 0;
        if(GameObject.FindGameObjectWithTag("Thief"))
        {
            targets = GameObject.FindGameObjectsWithTag("Thief");
            // Assigned rather than added, so the mission count starts over with the thieves, and
            // the later groups add to it.
            Constants.totalMissions = targets.Length;
            targetPointerName = "PointerThief";
            for(int i = 0; i < targets.Length; i++)
            {  
                GameObject temp = Instantiate(Resources.Load("Targets/"+targetPointerName)) as GameObject;
                temp.transform.SetParent(parent);
                // count runs across all three groups, so names such as Thief 0, Target 1 and
                // ParkingLot 2 carry the shared list index.
                targets[i].name = "Thief " + count;
                
                mapTransformList.Add(temp.transform);
                targetsTransformList.Add(targets[i].transform);
                count++;
            }
        }
        
        if(GameObject.FindGameObjectWithTag("Target"))
        {
            targets = GameObject.FindGameObjectsWithTag("Target");
            Constants.totalMissions += targets.Length;
            targetPointerName = "PointerBus";
            for(int i = 0; i < targets.Length; i++)
            {
                GameObject temp = Instantiate(Resources.Load("Targets/"+targetPointerName)) as GameObject;
                temp.transform.SetParent(parent);
                targets[i].name = "Target " + count;  
              
                mapTransformList.Add(temp.transform);
                targetsTransformList.Add(targets[i].transform);
                count++;
            }
        }
        
        if(GameObject.FindGameObjectWithTag("ParkingLot"))
        {
            targets = GameObject.FindGameObjectsWithTag("ParkingLot");
            Constants.totalMissions += targets.Length;
            targetPointerName = "PointerBus";
            for(int i = 0; i < targets.Length; i++)
            {
                GameObject temp = Instantiate(Resources.Load("Targets/"+targetPointerName)) as GameObject;
                temp.transform.SetParent(parent);
                targets[i].name = "ParkingLot " + count;  
                
                mapTransformList.Add(temp.transform);
                targetsTransformList.Add(targets[i].transform);
                count++;
            }
        }
    }
 
    void ShowMap()
    {
        // Map x is 7 plus world x divided by 2.62, and map y is world z divided by 2.62 minus
        // 321.5. World (262, 0, 1000) gives roughly (107, 60.2).
        pointer.localPosition = new Vector3((7+player.position.x/scalingFactorX), player.position.z/scalingFactorY-321.5f, 0);
        // A heading y of 0 gives a z angle of 180, and a heading of 90 gives 90.
        pointer.localEulerAngles = new Vector3(0,0,180-player.localEulerAngles.y);

        for(int i=0; i< targetsTransformList.Count; i++)
        {
            // Entries stay in the lists after their objects are destroyed, so null slots are
            // skipped rather than removed, which keeps indices matching the names.
            if(mapTransformList[i] != null && targetsTransformList[i] != null)
            {
                mapTransformList[i].localPosition = new Vector3((7+targetsTransformList[i].position.x/scalingFactorX), targetsTransformList[i].position.z/scalingFactorY-321.5f, 0);
                mapTransformList[i].localEulerAngles = new Vector3(0,0,180 - targetsTransformList[i].localEulerAngles.y);
            }
        }
    }

    void DeleteMapPointer(Transform trans)
    {
        // The number after the space, as in Thief 3, selects pointer 3 and its target.
        string[] words = (trans.name).Split(' ');
        
        int id =  int.Parse(words[1]);


        Destroy(mapTransformList[id].gameObject);
        
        if(targetsTransformList[id].gameObject.tag == "ParkingLot")
        {
            Destroy(targetsTransformList[id].gameObject);
        }

        if(targetsTransformList[id].gameObject.tag == "Thief")
        {
            // Thief objects are removed after a five-second delay; Target-tagged objects keep
            // their world object and lose only the pointer.
            Destroy(targetsTransformList[id].gameObject,5);
        }
    }

    void ActivatePlayerCar()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void ActivatePlayerCharacter()
    {
        player = GameObject.FindGameObjectWithTag("Cop").transform;
    }

}
