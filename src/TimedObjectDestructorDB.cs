using UnityEngine;
using System;

[Serializable]
public class TimedObjectDestructorDB : MonoBehaviour
{
	public float timeOut = 1f;
	
	public virtual void Start(){
		// Counted from Start, so a timeOut set right after AddComponent still applies.
		Destroy(gameObject, timeOut);
	}
}
