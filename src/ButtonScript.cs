using UnityEngine;
using System;

[Serializable]
public class ButtonScript : MonoBehaviour
{
	public string text = "";
	// Set while a finger is on the button.
	public bool highlight;
	
	public virtual void UpdateText(){
		// Expects the label at the first child.
		(transform.GetChild(0).gameObject.GetComponent(typeof(TextMesh)) as TextMesh).text = text;
	}
}
