/*
 * Persists across scene loads; when the app is paused in the "Main" scene on a device while
 * DirectorScript.ds.inControl is true, it freezes time, slides PauseMenu to x 0 and pauses audio.
 */
using UnityEngine;
using System;

[Serializable]
public class OnAppPause : MonoBehaviour
{
    public virtual void Awake(){
	DontDestroyOnLoad(this);
    }

    public virtual void OnApplicationPause(bool p){
	if(p && Application.loadedLevelName == "Main" && !Application.isEditor && DirectorScript.ds != null && DirectorScript.ds.inControl)
	{
		Time.timeScale = 0;
		GameObject.Find("PauseMenu").transform.localPosition = new Vector3(0,GameObject.Find("PauseMenu").transform.localPosition.y,GameObject.Find("PauseMenu").transform.localPosition.z);
		AudioListener.pause = true;
	}
    }
}
