/*
 * Drives one gun's clip and its fire and reload animations. The zombieguns controller calls Fire
 * and runs its hit test only when Fire returns true. Update finishes reloads and sends the clip
 * count to the ammo display every frame. The shared zombieguns.zg.reloadStarted flag blocks firing
 * until a reload ends. The time of the Fire clip works as a cooldown: a shot is allowed only while
 * it is zero.
 */
using UnityEngine;
using System.Collections;

public class ZombieGunInterface : MonoBehaviour {

	public GameObject go;
	public float gunFireRate; //dictates the fire rate of the gun.
	public AudioClip gunFireSound;
	public float gunFireVolume = 1;
	public float gunFirePitch = 1;
	public bool gunAutomatic; //Is automatic gun?	
	public float gunReloadRate; //Reload Speed
	public int gunAmmoDisplay;
	
	float gunReloadBuffer = 0.5f;
	AmmoScript ammoScript;
	Animation anim;
	
	bool isAway = false;
	
	public int inClip;
	public int clipSize;
	
	public virtual void Start () {
		inClip = clipSize;
		ammoScript = GameObject.Find("Ammo").GetComponent<AmmoScript>();
	
		anim = go.GetComponent<Animation>();
		// ClampForever holds Reload's time at its end once it has played, so Update can spot
		// completion by comparing time with length.
		anim["Reload"].wrapMode = WrapMode.ClampForever;
		// Sets the speed so the clip lasts gunFireRate seconds: a 0.5 s Fire clip with a rate of
		// 0.25 plays at speed 2.
		if (gunFireRate > 0)
			anim["Fire"].speed = anim["Fire"].length / gunFireRate;
		if (gunReloadRate > 0)
			anim["Reload"].speed = anim["Reload"].length / gunReloadRate;
	}

	public virtual void Update () {
		
	if (!DirectorScript.ds.inControl){return;}
		
		if (zombieguns.zg.reloadStarted){
			if (anim["Reload"].length <= anim["Reload"].time){
				// Ammo display 3 adds one shell per Reload pass and restarts the clip until the
				// gun is full. Fire is then jumped to its end, so the next Fire call resets it and
				// can shoot at once.
				if (gunAmmoDisplay == 3){ //Shotgun
					inClip ++;
					if (inClip == clipSize){
						zombieguns.zg.reloadStarted = false;
						anim.Play("Fire");
						anim["Fire"].time = anim["Fire"].length;
						
						
					} else {
					
						
						anim["Reload"].time = 0;
						Reload();
					}
					
				} else {
					//Everyonehing else.
					inClip = clipSize;
					zombieguns.zg.reloadStarted = false;
				
					}
				}
			}
		
		
		if (inClip <= 0){
		// A finished Fire clip is reset to zero, and an empty clip then reloads on its own.
		if (!(anim["Fire"].length > anim["Fire"].time))
		{anim["Fire"].time = 0;}
		
			if (anim["Fire"].time == 0)
			{Reload();}
		}
		
		ammoScript.SetValue(inClip, clipSize);
		
		
	}

	
	public virtual bool Fire(){
		bool shot = false;
		
		//If fire not being called then set
		if (!(anim["Fire"].length > anim["Fire"].time))
		{if (inClip > 0){anim["Fire"].time = 0;}}
	
		
		if (anim["Fire"].time == 0 && inClip > 0 && !zombieguns.zg.reloadStarted)
		{
		// Create a temporary game object to house the audio source
			var go = new GameObject("GunShot");
 	go.transform.position = transform.position;
	go.transform.parent = transform;
			go.AddComponent<TimedObjectDestructorDB>(); 
			go.GetComponent<TimedObjectDestructorDB>().timeOut = gunFireSound.length + 0.1f;
			
			AudioSource aSource = go.AddComponent<AudioSource>(); 
			aSource.spatialBlend = 1;
			aSource.dopplerLevel = 0;
			aSource.clip = gunFireSound;
			aSource.volume = gunFireVolume;
			aSource.pitch = gunFirePitch;
			aSource.Play();
			aSource.loop = false;
			
			aSource.rolloffMode = AudioRolloffMode.Linear; //maxDistance changes volume.
			
			transform.GetChild(0).GetComponent<AudioSource>().Play();			
			shot = true;
			inClip -= 1;
			//Shot

		} else if (anim["Fire"].time != 0 && inClip <= 0){
			Reload();
			}
		
		if (shot)
			anim.Play("Fire");
		
		return shot;
	}
	
	public virtual void  Reload ()
	{
	// A full clip skips the reload, so the shared flag is never left set.
	if (inClip == clipSize){return;}
		anim.Play("Reload");
		zombieguns.zg.reloadStarted = true;
	}

	
	  public virtual void  TakeOut ()
	{
	// The TakeOut animation plays only after PutAway has run.
	if (isAway)	
		anim.Play("TakeOut");
	isAway = false;
	
	}
	
	  public virtual IEnumerator PutAway ()
	{
		anim.Stop();
		anim.Play("PutAway");
		isAway = true;
		// Gives the PutAway animation one second before the gun is deactivated.
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);

	}

}
