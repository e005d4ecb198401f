using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public Transform[] viewPoints;
    public Transform stationViewPoint;

    private int currentViewPoint;
    private Transform activeViewPoint;

    void Start ()
    {
        currentViewPoint = 0;
        ActivateNormalCamera();
    }

    void LateUpdate ()
    {
        // The view points ride on the train, so the camera is moved onto its point every frame.
        transform.position = activeViewPoint.position;
        transform.rotation = activeViewPoint.rotation;
    }

    void ChangeCamera()
    {
        currentViewPoint = (currentViewPoint + 1) % viewPoints.Length;
        ActivateNormalCamera();
    }

    void ActivateStationCamera()
    {
        activeViewPoint = stationViewPoint;
    }

    void ActivateNormalCamera()
    {
        activeViewPoint = viewPoints[currentViewPoint];
    }
}
