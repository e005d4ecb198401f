/*
 * Sets up the level-selection lock panels from saved progress. For each unlocked level it hides
 * the lock child, shows child 1, and lights star children 5 to 7 according to that level's saved
 * star count.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{

    public GameObject[] lockArray;

    void Start()
    {
        Constants.starsPerLevel = MyPlayerPrefs.GetIntArray("starsPerLevel",Constants.starsPerLevel);
      

        Debug.LogError(string.Empty+PlayerPrefs.GetInt("UnlockedLevels", 0));
        // Caps the stored value at 2, so the loop below visits at most indices 0 to 2.
        if(PlayerPrefs.GetInt("UnlockedLevels",0)>2)
        {
            PlayerPrefs.SetInt("UnlockedLevels",2);
        }
        // The bound is inclusive: UnlockedLevels of 1 opens panels 0 and 1.
        for (int i = 0; i <= (PlayerPrefs.GetInt("UnlockedLevels", 0) ); i++)
        {     
            lockArray[i].transform.GetChild(0).gameObject.SetActive(false);
            lockArray[i].transform.GetChild(1).gameObject.SetActive(true);

            if(Constants.starsPerLevel[i] > 0)
            {
                lockArray[i].transform.GetChild(5).gameObject.SetActive(true);
            }
            if(Constants.starsPerLevel[i] > 1)
            {
                lockArray[i].transform.GetChild(6).gameObject.SetActive(true);
            }
            if(Constants.starsPerLevel[i] > 2)
            {
                lockArray[i].transform.GetChild(7).gameObject.SetActive(true);
            }
          }
    }
	
    void Update()
    {
	
    }
}
