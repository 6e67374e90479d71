/*
 * Starts social login and ad setup once, then loads "MainMenu" once more than two seconds have
 * passed.
 */
using UnityEngine;
using System;

[Serializable]
public class LogoWait : MonoBehaviour
{
	private float timePassed;

	public virtual void Start(){
		MPC.SocialLogin();
		MPC.AdStart();
	}
	public virtual void Update(){
		timePassed += Time.deltaTime;
		if(timePassed > 2f)
			Application.LoadLevel("MainMenu");
	}
}
