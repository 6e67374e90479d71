using UnityEngine;
using System.Collections;

public class zombieguns : MonoBehaviour {

	public GameObject[] guns;
	public GameObject explosion;
	public GameObject grenade; //This is the projectile that is thrown.

	public GameObject otherTarget;

	public static zombieguns zg;

	iPhoneGyroCam input;
	PlayerPlatformScript platformAdjust;
	
	public bool reloadStarted = false;
	
	int CurrentWeapon = -1;
	
	bool putAllAway = false;
	
	ZombieGunInterface selectedGun;
	
	float shotgunSpread = 3.25f;
	
	public LayerMask layerMask;
	//the weapon to shoot.
	
	public static GunType cg = GunType.Pistol;
	
	public virtual void Start () {
		// Other scripts read zg every frame, so it is null until this Start runs.
		zg = GetComponent<zombieguns>();
	input = Camera.main.GetComponent<iPhoneGyroCam>(); 
	
	platformAdjust = GameObject.Find("PlayerPlatform").GetComponent<PlayerPlatformScript>();
	
	CurrentWeapon = 0; 

	// BONUS equal to 2 grants doubled ammo for this round.
	StartCoroutine(SelectWeapon(PlayerPrefs.GetInt("CurrentWeapon", 0),  (PlayerPrefs.GetInt("BONUS", 0) == 2)));
	}

	  public virtual void Update () {
	  	//Check for input, make sure DirectorScript says its time to play.
	  	if (iPhoneGyroCam.btnFire > 0 && DirectorScript.ds.inControl && selectedGun != null) {
	  		if (!selectedGun.gunAutomatic && iPhoneGyroCam.btnFire == 1)
	  			{if (selectedGun.Fire())
	  				AttemptShot(cg);} //Only allow one click per shot.
	  			else if (selectedGun.gunAutomatic)
	  				{if (selectedGun.Fire())
	  				AttemptShot(cg);}//any click, automatic, so just call it.
	  	}
		
	}

	

	/// <summary>
	/// Indexes outside 0 to 3 leave cg as it was; guns[w] must exist.
	/// </summary>
	public virtual IEnumerator SelectWeapon(int w, bool doubleAmmo){
		CurrentWeapon = w;
		
		if (CurrentWeapon == 0){cg = GunType.Pistol;}
		else if (CurrentWeapon == 1){cg = GunType.Rifle;}
		else if (CurrentWeapon == 2){cg = GunType.MachineGun;}
		else if (CurrentWeapon == 3){cg = GunType.Shotgun;}
		
		
		guns[w].SetActive(true);
		
		//This delay is caused by the gun being active before all the scripts can load, so wait a tic.
		yield return null;
		
		selectedGun = guns[w].GetComponent<ZombieGunInterface>();
		
		selectedGun.TakeOut();
		if(doubleAmmo){
			// Both the capacity and the current rounds double; resetting BONUS makes the bonus
			// apply once.
			selectedGun.clipSize *=2;
			selectedGun.inClip *= 2;
			PlayerPrefs.SetInt("BONUS", 0);
		}
	}
	  public virtual void  PutGunAway ()
	{
		StartCoroutine(selectedGun.PutAway());
	}
	
	//This occurs when the use clicks to fire the weapon.
	public virtual void AttemptShot(GunType gt)
	{
		var shot = false;
		
		if (gt == GunType.Shotgun)
		{
			// Twelve pellets, each offset up to 3.25 units per axis from the target; any pellet
			// hitting keeps the streak.
			for (var i = 0; i < 12; i ++)
				{
					var rs = PerformShot(otherTarget.transform.position + new Vector3(Random.Range((-1 * shotgunSpread), shotgunSpread), 
					Random.Range((-1 * shotgunSpread), shotgunSpread), 
					Random.Range((-1 * shotgunSpread), shotgunSpread)));
				if (rs)
				
					shot = true;}
			
		} else {
		shot = PerformShot(otherTarget.transform.position);
		}
		
		// A shot that hits nothing resets the score streak.
		if (!shot){DirectorScript.ds.scoreStreak = 0;}
	}
	
	
	//Check for any 'hits' to see if firing hit a zombie.
	public virtual bool PerformShot(Vector3 pos)
	{
	RaycastHit hit;
	Ray ray;
	bool didHitZombie = false;
	
	ray = new Ray(Camera.main.transform.position, pos - Camera.main.transform.position);

	var endpos = pos; //Cache the HIT location, this bullet shouldnt continue on if it hits somethign
						
	// Sphere radius 0.25, range 300; on a miss endpos stays at the aim point, so the particle
	// still appears there.
	if (Physics.SphereCast(ray, 0.25f, out hit, 300, layerMask)) {

		endpos = hit.point;
		// Objects tagged pickupAble must also carry ZombieCustomBehavior, because DoDamage is
		// called on it.
		if (hit.collider.gameObject.tag == "zombie" || hit.collider.gameObject.tag == "pickupAble") {
		
		var zm = hit.collider.gameObject.GetComponent<ZombieCustomBehavior>();
		if (zombieguns.cg == GunType.Shotgun)
		{
			// Shotgun damage lands 2 units above the object's origin instead of at the hit point.
			var v = hit.collider.gameObject.transform.position; v.y = v.y + 2;
				zm.DoDamage(v);} else {zm.DoDamage(endpos);
		}
		
		didHitZombie = true;
		}
	}
	
	//Instantiate a bullethit particle
	Instantiate(explosion, endpos, otherTarget.transform.rotation);
	
	return didHitZombie;
	
	}

}
