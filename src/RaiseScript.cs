/*
 * Floats a "+N" text label up 0.75 units over 0.75 seconds while it faces the main camera, then
 * destroys it; the font texture is switched to point filtering on start.
 */
using UnityEngine;
using System;

[Serializable]
public class RaiseScript : MonoBehaviour
{
    private float timeToDelete = 0.75f;
 
    private float distanceToTravel = 0.75f;
    private Vector3 initialPosition;
    private float timePassed = 0f;
    
    public virtual void Start()
    {
        initialPosition = transform.position;
        
        (transform.GetChild(0).GetComponent(typeof(TextMesh)) as TextMesh).font.material.mainTexture.filterMode = FilterMode.Point;
        transform.LookAt(Camera.main.transform);

    }
    
    public virtual void Update()
    {
        timePassed += Time.deltaTime;
        Vector3 pos = transform.position;
        // The rise is linear and clamped; at 0.375 seconds the label is 0.375 units above its
        // start.
        pos.y = Mathf.Clamp(initialPosition.y + timePassed / timeToDelete * distanceToTravel, initialPosition.y, initialPosition.y + distanceToTravel);
        transform.position = pos;

        transform.LookAt(Camera.main.transform);
        if(timePassed > timeToDelete)
        Destroy(gameObject);
    }
    
    /// <summary>
    /// For example, 50 shows as "+50".
    /// </summary>
    public virtual void SetText(int i)
    {
		(transform.GetChild(0).GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + i.ToString();
    }
}
