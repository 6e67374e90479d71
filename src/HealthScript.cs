/*
 * Registers the latest instance in the static hs field on Awake, then shows integers as text on a
 * nested child TextMesh.
 */
using UnityEngine;
using System;

[Serializable]
public class HealthScript : MonoBehaviour
{
	public static HealthScript hs;
	private TextMesh tm;
	
	public virtual void Awake(){
		hs = this;
		tm = transform.GetChild(0).GetChild(0).gameObject.GetComponent(typeof(TextMesh)) as TextMesh;		
	}
	
	public virtual void SetValue(int val){
		tm.text = val.ToString();
	}
}
