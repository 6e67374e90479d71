using UnityEngine;
using System;

[Serializable]
public class AmmoScript : MonoBehaviour
{
	private TextMesh tm;
	
	public virtual void Awake(){
		tm = GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	public virtual void SetValue(int inClip, int clipSize){
		// Rounds left of the clip, as 5/7.
		tm.text = inClip.ToString() + "/" + clipSize.ToString();
	}
}
