/*
 * In edit mode, finds the sibling whose name ends in the next number, draws a debug line to it,
 * and passes along this object's show flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawLineToNext : MonoBehaviour {

	public bool show;
	Color color = Color.cyan;

	public void OnDrawGizmos() {

		if (!Application.isPlaying) {
			
			color = GetComponent<Renderer>().sharedMaterial.color;
			
			string gameObjectStr = gameObject.name;
			
			// For a name like Path_3, the base is Path and the number is 3, so the sibling sought
			// is Path_4.
			int index = gameObjectStr.LastIndexOf("_");
			string baseName = gameObjectStr.Substring(0, index);
			string numberStr = gameObjectStr.Substring(index+1);
			
			int number;
			
			
			if(int.TryParse(numberStr, out number)){
			
				number++;
			
				string nextGameObjStr = baseName+"_"+number.ToString();
			
				//use the next gameObject name to display the correct path
				Transform tNext = gameObject.transform.parent.FindChild(nextGameObjStr);

				if (tNext != null) {

					if (show) {
						tNext.GetComponent<Renderer>().sharedMaterial.color = GetComponent<Renderer>().sharedMaterial.color;
	
						Debug.DrawLine(transform.position, tNext.position, color);
					}
	
					DrawLineToNext drawLineToNext = tNext.gameObject.GetComponent<DrawLineToNext>();
					if (drawLineToNext != null) {
	
						// Each waypoint then follows the flag of the one before it.
						drawLineToNext.show = show;
					}
				}
			
			}
		
		}
	}
}
