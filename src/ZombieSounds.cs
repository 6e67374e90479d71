/*
 * Plays zombie sounds by spawning the ona prefab at a point and handing a clip to its OneShotAudio
 * component. Walk and Run count calls: each call lowers a random delay, and once it is below zero
 * the walk clip plays and a new delay is drawn.
 */
using UnityEngine;

[System.Serializable]
public class ZombieSounds : MonoBehaviour
{
	public AudioClip attack;
	public AudioClip hurt;
	public AudioClip walk;
	
	public GameObject ona;
	
	private int timeToWalkGrowl = 1;
	private int timeToRunGrowl = 1;
	
	public virtual void  Start (){
		GetNewWalkDelay();
		GetNewRunDelay();
	}

	private void GetNewWalkDelay()
	{
		// Integer Range excludes 12, so delays are 4 to 11; a delay of 4 plays on the sixth call.
		timeToWalkGrowl = UnityEngine.Random.Range(4, 12);
	}
	
	private void GetNewRunDelay()
	{
		timeToRunGrowl = UnityEngine.Random.Range(6, 20);
	}
	
	public virtual void  Attack (){
		PlayClipAtPoint( attack, transform.position );
	}
	
	public virtual void  Death (){
		PlayClipAtPoint( hurt, transform.position );
	}
	
	public virtual void  Hurt (){
		PlayClipAtPoint( hurt, transform.position );
	}
	
	public virtual void  Walk (){
		if(timeToWalkGrowl < 0)
		{
			PlayClipAtPoint( walk, transform.position );
			GetNewWalkDelay();
		}
		else
			timeToWalkGrowl--;
	}
	
	public virtual void  Run (){
		if(timeToRunGrowl < 0)
		{
			PlayClipAtPoint( walk, transform.position );
			GetNewRunDelay();
		}
		else
			timeToRunGrowl--;
	}
	
	public virtual void  PlayClipAtPoint ( AudioClip ac  ,   Vector3 pos  ){
		GameObject ob = (GameObject)MonoBehaviour.Instantiate(ona, pos, Camera.main.transform.rotation);
	
		OneShotAudio oOS = (OneShotAudio) (ob.GetComponent(typeof(OneShotAudio)));
		oOS.PlayAudio(ac);
	}
}
