/*
 * Slides main-menu items into place on start by object name. The title rises to y 0.6, and the
 * Play, Rate Us and More Apps buttons move to x 1.1 over two seconds. Their delays of 0, 0.3 and
 * 0.7 seconds make them arrive one after another.
 */
using UnityEngine;

public class MenuAnimation : MonoBehaviour
{

	
	void Start ()
    {
        if(gameObject.name.Contains("Title"))
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.6f, "time",2,"delay",0,"onupdate","myUpdateFunction"));
        }

        if(gameObject.name == "PlayButton")
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 1.1f, "time",2,"delay",0, "onupdate","myUpdateFunction"));
        }

        if (gameObject.name == "RateUsButton")
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 1.1f, "time", 2, "delay", 0.3f, "onupdate", "myUpdateFunction"));
        }

        if (gameObject.name == "MoreAppsButton")
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 1.1f, "time", 2, "delay", 0.7f, "onupdate", "myUpdateFunction"));
        }
	}
}
