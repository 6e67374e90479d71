/*
 * Pressing K captures one PNG per listed target resolution, one frame apart, and calls the
 * overridable UpdateGUI hook before each capture.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class ScreenshotScript : MonoBehaviour {

     List<Vector2> list;

	public virtual void Start () {
		 list = new List<Vector2>();
         list.Add(new Vector2(2208, 1242));
         list.Add(new Vector2(2732, 2048));
	}

	public virtual void Update () {
	
        if (Input.GetKeyDown(KeyCode.K))
            StartCoroutine(TakeScreenShots());
	}


     public virtual IEnumerator TakeScreenShots(){

      foreach (Vector2 v in list){

     
         UpdateGUI(v);
     
         // The supersize factor rounds the height ratio up: a 1242-high target on a 621-pixel
         // screen gives 2. Width plays no part in the scaling.
         ScreenCapture.CaptureScreenshot("Application Screenshot " + Mathf.FloorToInt(v.x) + "x" + Mathf.FloorToInt(v.y) + " " +  Time.time +  ".png",Mathf.CeilToInt(v.y/Screen.height));
     yield return null;
     
     }

     }
     
  public virtual void UpdateGUI(Vector2 v){
  
  }

}
