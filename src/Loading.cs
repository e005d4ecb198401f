/*
 * Starts an asynchronous load of the scene numbered in Constants.scenetoload. Each frame it spins
 * the icon and shows progress as a fill bar and a whole-number percent; for example, progress
 * 0.456 shows as 46%.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public Transform loadingIconCircle;

    public UISprite loadingBar;

    public UILabel loadingProgress;

    AsyncOperation async;


    void Start()
    {
        StartCoroutine("LoadLevel");
    }

    void Update()
    {
        loadingIconCircle.Rotate(0, 0, -1);
        loadingBar.fillAmount = async.progress;
        loadingProgress.text = string.Format("{0:N0}%", (async.progress*100));
    }

    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync(Constants.scenetoload);
        yield return async;
    }



}
