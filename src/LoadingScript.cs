/*
 * Draws a full-screen texture whose alpha is set by a coroutine chosen from state in Start. Enter
 * fades in over 0.75 seconds and then loads "LoadingMain". Main places the "Right" object at the
 * screen's right edge and loads "Main" after one frame. Any other state fades out and then
 * destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class LoadingScript : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	
	private float alpha = 0;
	private float timeModifier = .75f;
	public LoadingState state = LoadingState.Enter;
        private GameObject r;
	
	public virtual void OnGUI()
	{
		Color c = GUI.color;
		c.a = alpha;
		GUI.color = c;
		
		GUI.depth = 100;
		
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fadeOutTexture);
	}	
	
	public virtual void Start()
	{
            if(state == LoadingState.Enter){
                alpha = 0;

                StartCoroutine(LoadIn());
            }
            else if (state == LoadingState.Main){
				r = GameObject.Find("Right");
            	// orthographicSize is half the view height, so this gives half the view width in
            	// world units; for 1920x1080 and size 5 it is 8.89.
            	float screenRatio = Screen.width * GetComponent<Camera>().orthographicSize / Screen.height;
            	r.transform.localPosition = new Vector3(screenRatio,r.transform.localPosition.y,r.transform.localPosition.z);
                StartCoroutine(LoadMain());
            }
            else{
			
                alpha = 1;
				
                StartCoroutine(LoadOut());
            }
	}
	
	public IEnumerator LoadIn()
	{
            while(alpha < 1)
            {
                // Each frame adds deltaTime / 0.75, so a full fade takes 0.75 seconds.
                alpha = Mathf.Clamp01(alpha + Time.deltaTime * 1 / timeModifier);

                yield return null;
            }

            Application.LoadLevel("LoadingMain");
	}
	public IEnumerator LoadMain(){
            yield return null;
            Application.LoadLevel("Main");
	}
	
	public IEnumerator LoadOut()
	{
            while(alpha > 0)
            {
                alpha = Mathf.Clamp01(alpha - Time.deltaTime * 1 / timeModifier);

                yield return null;
            }
			
            Destroy(gameObject);
	}
}
