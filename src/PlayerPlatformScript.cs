/*
 * Eases the object's yaw toward adjustmentAngle every frame, and FaceForward adds the heading of
 * forwardPoint to that target at most once a second. FaceForwardNow applies the target instantly
 * instead of easing.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerPlatformScript : MonoBehaviour
{
        public GameObject forwardPoint;
        public float adjustmentAngle;
        public static PlayerPlatformScript ps;
        private float velocity;
        private  float smoothTime = 0.2f;
        private  float timeToAdjust;
	
       public virtual void Update () {
        ps = GetComponent(typeof(PlayerPlatformScript)) as PlayerPlatformScript;
	
	Vector3 angles = transform.eulerAngles;
	// SmoothDampAngle takes the short way round, so going from 350 to 10 degrees turns 20 degrees,
	// settling over roughly 0.2 seconds.
	angles.y = Mathf.SmoothDampAngle(transform.eulerAngles.y,adjustmentAngle,ref velocity, smoothTime);
	transform.eulerAngles = angles;
	
	if(timeToAdjust > 0)
            timeToAdjust = Mathf.Clamp(timeToAdjust - Time.deltaTime , 0, 1f);
        }

        public virtual void FaceForward()
        {
            if(timeToAdjust == 0)
            {
                timeToAdjust = 1f;
                // The x axis is negated before Atan2(x, z); a forwardPoint at x -1, z 0 gives dir
                // (1, 0) and adds 90 degrees.
                var dir = new Vector2(forwardPoint.transform.position.x * -1,forwardPoint.transform.position.z);
         
          dir = dir.normalized;
         
          if (dir != Vector2.zero)
          {               
             adjustmentAngle += (Mathf.Atan2(dir.x,dir.y)/Mathf.PI)*180;
             
             if(adjustmentAngle > 360f)
					adjustmentAngle -= 360f;
	    
	    	if(adjustmentAngle < 0)
					adjustmentAngle += 360f;
		}
	   }
        }

        public virtual void FaceForwardNow()
        {
            FaceForward();
            Vector3 angles = transform.eulerAngles;
            angles.y = adjustmentAngle;
            transform.eulerAngles = angles;
        }
        
        
}
