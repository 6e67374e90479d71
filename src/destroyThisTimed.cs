using UnityEngine;

public class destroyThisTimed : MonoBehaviour {

	public float destroyTime = 5;
	public virtual void Start () {
	// The object is removed destroyTime seconds after Start, 5 by default.
	Destroy(gameObject, destroyTime);	
	}

	// Update is called once per frame
	public virtual void Update () {
	
	}
}
