/*
 * Slides level-selection UI parts into place over three seconds on start, choosing the target
 * coordinate by the object's exact name. Any other object is left alone.
 */
using UnityEngine;

public class LevelAnimation : MonoBehaviour
{
	void Start ()
    {
        if(gameObject.name == "Levels")
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.7f, "time",3,"delay",0,"onupdate",  "myUpdateFunction"));
        }
        if(gameObject.name == "BackButton")
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", -1.2f, "time",3,"delay",0,"onupdate","myUpdateFunction"));
        }
        if(gameObject.name == "Panel")
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.12f, "time",3,"delay",0.0f,"onupdate",  "myUpdateFunction"));
        }
	}
}
