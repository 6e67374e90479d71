/*
 * Keeps one icon under the "Middle" object for each slot in blips, placing it by the blip's world
 * x and z and choosing its visibility and material by distance from the origin. Surplus icons are
 * destroyed, and the parent is rotated with the main camera's yaw so the radar turns with the
 * view.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class RadarScript : MonoBehaviour
{
    public  GameObject radarIcon;
    public Material radarNormal;
    public Material radarAttack;
    public  ArrayList blips = new ArrayList();
    private ArrayList icons = new ArrayList();
	
    private GameObject iconParent;
    private float minZDist = 2f;
    private float maxZDist = 60f;
    private float minRDist = 0.1f;
    private float maxRDist = 0.9f;
       
    
    public virtual void Start()
    {
        iconParent = GameObject.Find("Middle"); 
    }
    
    public virtual void Update()
    {
        for(int i = 0; i < blips.Count; i++)
        {
            GameObject blip = blips[i] as GameObject;
            if(blip != null)
            {
                // Icons are created lazily so icons[i] always matches blips[i]; a null blip keeps
                // its slot and its icon is left where it was.
                while(icons.Count <= i)
                    icons.Add(CreateIcon());
                GameObject icon = icons[i] as GameObject;
                
                
                // The scale is (0.9 - 0.1) / (60 - 2), about 0.0138, so a blip at z 29 sits 0.4
                // units up.
                float zVal = blip.transform.position.z * (maxRDist - minRDist)/(maxZDist - minZDist);
                Vector3 iconPos = icon.transform.localPosition;
                iconPos.y = zVal;
                icon.transform.localPosition = iconPos; 

                float xVal = blip.transform.position.x * (maxRDist - minRDist)/(maxZDist - minZDist);
                iconPos = icon.transform.localPosition;
                iconPos.x = xVal;
                icon.transform.localPosition = iconPos; 
		
		// Squared distance: over 800 (about 28.3 units) hides the icon, and under 25 (5 units)
		// shows the attack material.
		float dist = (new Vector2(blip.transform.position.x,blip.transform.position.z)).sqrMagnitude;
		if(dist > 800){
		    	icon.GetComponent<Renderer>().enabled = false;
		}
		else if(dist < 25){
			icon.GetComponent<Renderer>().enabled = true;
			icon.GetComponent<Renderer>().material = radarAttack;
		}
		else{
			icon.GetComponent<Renderer>().enabled = true;
			icon.GetComponent<Renderer>().material = radarNormal;
		}
            }
        }
        
        // Trims from the end so the remaining indices still line up with blips.
        for(; icons.Count > blips.Count; icons.RemoveAt(icons.Count - 1))
            Destroy(icons[icons.Count - 1] as GameObject);
           
        float ang = Camera.main.transform.eulerAngles.y;
        Vector3 parentAngles = iconParent.transform.localEulerAngles;
        parentAngles.z = ang - 90;
        iconParent.transform.localEulerAngles = parentAngles;
    }
    
    public virtual GameObject CreateIcon()
    {
        GameObject icon = Instantiate(radarIcon) as GameObject;
        
        icon.transform.parent = iconParent.transform;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = new Vector3(1,1,1);
        
        return icon;
    }
}
