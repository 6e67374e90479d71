/*
 * Each frame, the object is turned to face the object named CenterPoint, then tilted 90 degrees
 * further about X.
 */
using UnityEngine;

public class TargetAngle : MonoBehaviour {

	private GameObject centerPoint;
	
	public virtual void Start () {
	// Start does the same turn, so the object faces the right way before its first Update.
	centerPoint = GameObject.Find("CenterPoint");
		transform.LookAt(centerPoint.transform);
		
		Vector3 angles = transform.eulerAngles;
		angles.x = transform.eulerAngles.x + 90; //+90
		transform.eulerAngles = angles;
	}

	public virtual void Update () {
	
		transform.LookAt(centerPoint.transform);
		Vector3 angles = transform.eulerAngles;
		angles.x = transform.eulerAngles.x + 90; //+90
		transform.eulerAngles = angles;
		
		
		
	}
}
