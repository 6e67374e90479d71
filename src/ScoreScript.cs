/*
 * Registers the latest instance in ss and shows values zero-padded to nine digits, so 1234 reads
 * "000001234".
 */
using UnityEngine;
using System;

[Serializable]
public class ScoreScript : MonoBehaviour
{
	public static ScoreScript ss;
	private TextMesh tm;
	
	public virtual void Awake(){
		ss = this;
		tm = transform.GetChild(0).GetChild(1).gameObject.GetComponent(typeof(TextMesh)) as TextMesh;		
	}
	
	public virtual void SetValue(int val){
		tm.text = val.ToString().PadLeft(9,'0');
	}
}
