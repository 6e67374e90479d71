/*
 * Controls a zombie built on AIPath: it picks a random body and material at start, runs a timed
 * state machine in FixedUpdate, moves forward by speed, and switches to alternating attacks once
 * it reaches the target or a barrier. DoDamage and OnTriggerEnter feed damage in by setting
 * zombieState and a zero or short countdown, so the next physics step reacts. Death goes through
 * the fallback state, which reports the kill to DirectorScript.ds once and destroys the object.
 * UpdateAnimationState maps each state to a clip and, during an attack clip, calls
 * DirectorScript.ds.DoDamage once per play. Update only restores the last physics pose while time
 * is paused.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ZombieCustomBehavior : AIPath
{
	/// <summary>
	/// The four movement states are rerolled on each timer expiry; the others have fixed successors
	/// or end the zombie.
	/// </summary>
	[System.Serializable]
	public enum AIState : int
	{
		idle,
		shambling,
		walking,
		running,
		fallback,
		hit1,
		hit2,
		attack1,
		attack2
	}


	public ZombieCustomBehavior.AIState zombieState;
	
	/// <summary>
	/// hit1 and hit2 have no transition branch, so when their timer ends the zombie resumes
	/// whatever this still holds.
	/// </summary>
	public ZombieCustomBehavior.AIState newZombieState;
	public float stateChangerCD;
	/// <summary>
	/// Filled from the object's own collider when the zombie dies, then disabled.
	/// </summary>
	public CapsuleCollider myBoxCollider;
	public GameObject blood;
	public GameObject number;
	public int HP;
	
	private GameObject Zombie;
	
	/// <summary>
	/// Lets DirectorScript.ds.ZombieKilled run at most once per zombie, whether it dies through
	/// fallback or by falling below -100.
	/// </summary>
	private bool createNew;
	/// <summary>
	/// Re-armed every physics step and cleared by DoDamage, so blood spawns at most once per step.
	/// </summary>
	private bool ableToBleed;

	public GameObject fatZombie;
	public Material[] fatMaterials;
	public GameObject maleZombie;
	public Material[] maleMaterials;
	public GameObject femaleZombie;
	public Material[] femaleMaterials;

	public bool isRunningZombie;
	public bool isFirstZombie;
	
	/// <summary>
	/// Passed to DirectorScript.ds.DoDamage: 2 for the fat body, 1 for the male, 0 for the female.
	/// </summary>
	private int zombieType;
	/// <summary>
	/// Pose saved each physics step and written back by Update while paused.
	/// </summary>
	private Vector3 lastPosition;
	private float lastRotationY;
	
	/// <summary>
	/// Set once the zombie starts its end attack, so the setup for it runs only once.
	/// </summary>
	private bool endState;
	private Vector3 endPosition;
	
	/// <summary>
	/// Whether the current play of an attack clip has already dealt damage.
	/// </summary>
	private bool didDamage;

	/// <summary>
	/// Starts with 3 HP and a zero saved pose, which Update reads as nothing saved yet.
	/// </summary>
	public ZombieCustomBehavior() 
	{
		HP = 3;
		lastPosition = Vector3.zero;
	}

	public virtual void Start()
	{
		// Needs a scene object named "Target"; without one Find returns null and reading transform
		// throws.
		target = GameObject.Find("Target").transform;
		
		stateChangerCD = 3;
		zombieState = ZombieCustomBehavior.AIState.walking;
		
		GameObject myZombie = null;
		Material mat = null;
		// Integer Range excludes the upper bound, so bodies 0, 1 and 2 are equally likely; the
		// variable is then reused as the material index.
		int randomMat = UnityEngine.Random.Range(0, 3);

		string zombieMesh = string.Empty;

		if (randomMat == 0)
		{
			myZombie = fatZombie;
			randomMat = UnityEngine.Random.Range(0, fatMaterials.Length);
			mat = fatMaterials[randomMat];
			zombieMesh = "FatZombie";
			zombieType = 2;
		}
		else if (randomMat == 1)
		{
			myZombie = maleZombie;
			randomMat = UnityEngine.Random.Range(0, maleMaterials.Length);
			mat = maleMaterials[randomMat];
			zombieMesh = "zombie";
			zombieType = 1;
		}
		else
		{
			myZombie = femaleZombie;
			randomMat = UnityEngine.Random.Range(0, femaleMaterials.Length);
			mat = femaleMaterials[randomMat];
			zombieMesh = "objFemaleBaseMesh";
			zombieType = 0;
		}

		Zombie = (GameObject)UnityEngine.Object.Instantiate(myZombie, this.transform.position, this.transform.rotation);
		// The material goes on the child with that body's mesh name, so each prefab needs a child
		// with exactly that name.
		Zombie.transform.Find(zombieMesh).gameObject.GetComponent<Renderer>().material = mat;
		Zombie.transform.parent = this.transform;

		Zombie.GetComponent<Animation>()["shamble"].speed = 1f;
		Zombie.GetComponent<Animation>()["walk"].speed = 1f;

		// The base Start runs last, after target and the child model are in place.
		base.Start();
	}
	
	public virtual void Update()
	{
		// While paused, the position and yaw saved by the last FixedUpdate are written back each
		// frame; both being zero counts as nothing saved, so a zombie at the origin with zero yaw
		// is not restored.
		if (Time.timeScale == 0)
		{
			if (lastPosition != Vector3.zero || lastRotationY != 0f)
			{
				this.transform.position = lastPosition;
				Quaternion rotation = this.transform.rotation;
				Vector3 angles = rotation.eulerAngles;
				angles.y = lastRotationY;
				rotation.eulerAngles = angles;
				this.transform.rotation = rotation;
			}
		}
	}
	
	public virtual void FixedUpdate()
	{
		Vector3 v = CalculateVelocity(GetFeetPosition());
		
		// Rotation toward targetDirection is skipped when it is zero and for a zombie flagged as
		// first.
		if (targetDirection != Vector3.zero && !isFirstZombie)
		{
			RotateTowards(targetDirection);
		}

		lastPosition = this.transform.position;
		lastRotationY = this.transform.rotation.eulerAngles.y;

		ableToBleed = true;

		stateChangerCD -= Time.deltaTime;

		if (stateChangerCD < 0f) 
		{
			// For example, a Random.value of 0.25 schedules the next transition 1.75 seconds
			// later.
			stateChangerCD = UnityEngine.Random.value + 1.5f;
			
			if ((zombieState == ZombieCustomBehavior.AIState.idle) || (zombieState == ZombieCustomBehavior.AIState.shambling) || (zombieState == ZombieCustomBehavior.AIState.walking) || (zombieState == ZombieCustomBehavior.AIState.running))
			{
				newZombieState = GetNewStateDefault();
			}
			else if (zombieState == ZombieCustomBehavior.AIState.fallback)
			{
				newZombieState = ZombieCustomBehavior.AIState.fallback;
				// The cast needs the Collider found here to be a CapsuleCollider.
				myBoxCollider = (CapsuleCollider)this.GetComponent<Collider>();
				myBoxCollider.enabled = false;
				this.GetComponent<Rigidbody>().useGravity = false;

				if (createNew == false)
				{
					DirectorScript.ds.ZombieKilled();
					createNew = true;
				}
				
				Destroy(this.gameObject, 1.3f);
				// A countdown of 100 outlasts the 1.3 second destroy, so these death steps run
				// once.
				stateChangerCD = 100;
			}
			else if (zombieState == ZombieCustomBehavior.AIState.attack1)
			{
				// Attacks alternate every second; because the end attack starts with a zero
				// countdown, attack1 shows for one physics step before attack2 takes over.
				newZombieState = ZombieCustomBehavior.AIState.attack2;
				stateChangerCD = 1f;
			}
			else if (zombieState == ZombieCustomBehavior.AIState.attack2)
			{
				newZombieState = ZombieCustomBehavior.AIState.attack1;
				stateChangerCD = 1f;
			} 
			// For example, a hit during walking while newZombieState holds shambling resumes as
			// shambling after 0.7 seconds.
			zombieState = newZombieState;
		}

		// A running zombie is forced back to running from any movement state, and since
		// newZombieState is set too, it also resumes running after a hit.
		if(isRunningZombie && zombieState != AIState.running && zombieState != AIState.fallback && zombieState != AIState.attack1 && zombieState != AIState.attack2 && zombieState != AIState.hit1 && zombieState != AIState.hit2)
		{
			newZombieState = AIState.running;
			zombieState = newZombieState;
		}
		
		// ACTIONS
		UpdateAnimationState();

		// Only walking, shambling and running move, at 2.5 or 7 units per second along local
		// forward.
		if(zombieState == AIState.walking || zombieState == AIState.shambling)
			ZombieWalk(2.5f); //move with normal speed
		else if(zombieState == AIState.running)
			ZombieWalk(7); //move fast

		if (this.transform.position.y > 3f)
		{
			Vector3 clampedPosition = this.transform.position;
			clampedPosition.y = 3f;
			this.transform.position = clampedPosition;
		}

		// Below -100 the zombie counts as killed once and is destroyed after 1.3 seconds; this
		// check repeats every step until then.
		if (this.transform.position.y < -100) {
			if (createNew == false)
			{
				DirectorScript.ds.ZombieKilled();
				createNew = true;
			}
			GameObject.Destroy(this.gameObject,1.3f);
		}

		if ((endState == false ) && ( HP > 0 )) {
			// A squared distance under 15 means within about 3.87 units of the target; dead
			// zombies (HP 0 or less) never start the end attack.
			if ((GetFeetPosition() - target.position).sqrMagnitude < 15) {

				endState = true;
				zombieState = ZombieCustomBehavior.AIState.attack1;
				stateChangerCD = 0;
				endPosition = this.transform.position;	

				// After LookAt, zeroing x and z keeps only the turn around the vertical axis.
				this.transform.LookAt (target.position);
				Vector3 angles = this.transform.eulerAngles;
				angles.x = 0;
				this.transform.eulerAngles = angles;
						
				angles = this.transform.eulerAngles;
				angles.z = 0;
				this.transform.eulerAngles = angles;
			}
		}
	}
	
	public virtual AIState GetNewStateDefault()
	{
		// On a roll of 0 to 100, 5 to 80 shambles (75%), above 80 walks (20%) and below 5 idles
		// (5%).
		float rnd = UnityEngine.Random.value * 100;

		if (rnd >= 5f && rnd <= 80f)
			return ZombieCustomBehavior.AIState.shambling;

		if (rnd > 80f && rnd <= 100f)
			return ZombieCustomBehavior.AIState.walking;

		return ZombieCustomBehavior.AIState.idle;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// A barrier starts the same end attack as reaching the target, unless the zombie is dying
		// or already in its end attack.
		if ((other.tag == "barrier") && (zombieState != ZombieCustomBehavior.AIState.fallback) && endState == false )
		{
			zombieState = ZombieCustomBehavior.AIState.attack1;
			stateChangerCD = 0;
			endState = true;
			endPosition = this.transform.position;
			
			this.transform.LookAt(target.position);
			Vector3 angles = this.transform.eulerAngles;
			angles.x = 0;
			this.transform.eulerAngles = angles;
			
			angles = this.transform.eulerAngles;
			angles.z = 0;
			this.transform.eulerAngles = angles;
		}
		else if (other.tag == "Explosion" && zombieState != ZombieCustomBehavior.AIState.fallback)
		{
			// An "Explosion" contact sends the zombie straight to fallback with a zero countdown
			// and takes 10 HP.
			zombieState = ZombieCustomBehavior.AIState.fallback;
			stateChangerCD = 0;

			HP = HP - 10;
		}
	}
	
	/// <summary>
	/// Takes the world hit point, spawns at most one blood effect per physics step, lowers HP, then
	/// plays a hit reaction or starts the death.
	/// </summary>
	public virtual void DoDamage(Vector3 pos)
	{
		if(HP > 0 && ableToBleed)
		{
			Instantiate(blood, pos, this.transform.rotation);
			ableToBleed = false;
		}

		bool headshot = false;

		// A hit point above world height 1.85 counts as a headshot and costs 10 HP; lower hits
		// cost 1.
		if(pos.y > 1.85f)
		{
			headshot = true;
		}

		if(headshot)
		{
			HP = HP - 10;
		}
		else
			HP--;
		
		// This runs before the streak increment below, so it records the streak from earlier
		// kills.
		if(DirectorScript.ds.scoreStreak > DirectorScript.ds.highScoreStreak)
			DirectorScript.ds.highScoreStreak = DirectorScript.ds.scoreStreak;
		
		// A surviving hit takes a second deduction, 3 more with the rifle and 1 otherwise; for
		// example, from 3 HP a pistol body shot leaves 1, while a rifle body shot goes 3, 2, -1
		// and the block below kills it in the same call.
		if(HP>0)
		{
			stateChangerCD = 0.7f;
			// Values below 0.5 round to 0, so hit1 and hit2 are about equally likely.
			if(UnityEngine.Mathf.Round(UnityEngine.Random.value) == 0)
				zombieState = ZombieCustomBehavior.AIState.hit1;
			else
				zombieState = ZombieCustomBehavior.AIState.hit2;
			
			if(zombieguns.cg == GunType.Rifle)
				HP = HP - 3;
			else
				HP--;
		}
		
		// Checking for fallback keeps a zombie that is already dying from adding to the streak
		// again.
		if(HP<=0 && zombieState != ZombieCustomBehavior.AIState.fallback)
		{
			DirectorScript.ds.scoreStreak = DirectorScript.ds.scoreStreak+1;
			zombieState = ZombieCustomBehavior.AIState.fallback;
			stateChangerCD = 0;
			// The spawned object's RaiseScript shows the new streak at the hit point.
			GameObject nums = MonoBehaviour.Instantiate(number, pos, this.transform.rotation) as GameObject;
			((RaiseScript)nums.GetComponent(typeof(RaiseScript))).SetText(DirectorScript.ds.scoreStreak);
		}
	}
	
	/// <summary>
	/// Uses the fixed step because it is called from FixedUpdate.
	/// </summary>
	private void ZombieWalk(float speed)
	{
		transform.Translate(0, 0, speed * Time.fixedDeltaTime);
	}

	public virtual Vector3 GetFeetPosition() {
		return tr.position;
	}
	
	/// <summary>
	/// Each state cross-fades its clip only when it is not already playing, so calling this every
	/// step does not restart clips.
	/// </summary>
	private void UpdateAnimationState()
	{
		//not move
		if (zombieState == ZombieCustomBehavior.AIState.idle)
		{
			if (!Zombie.GetComponent<Animation>().IsPlaying("idle"))
				Zombie.GetComponent<Animation>().CrossFade("idle", 0.3f);
		}

		//move
		if (zombieState == ZombieCustomBehavior.AIState.shambling)
		{
			if (!Zombie.GetComponent<Animation>().IsPlaying("shamble"))
				Zombie.GetComponent<Animation>().CrossFade("shamble", 0.3f);
		}

		if (zombieState == ZombieCustomBehavior.AIState.walking)
		{
			if (!Zombie.GetComponent<Animation>().IsPlaying("walk"))
				Zombie.GetComponent<Animation>().CrossFade("walk", 0.3f);
		}

		//move
		if (zombieState == ZombieCustomBehavior.AIState.running)
		{
			if (!Zombie.GetComponent<Animation>().IsPlaying("zombieRun"))
				Zombie.GetComponent<Animation>().CrossFade("zombieRun", 0.3f);
		}
		
		//fallback
		if(zombieState == ZombieCustomBehavior.AIState.fallback) {
			if(!Zombie.GetComponent<Animation>().IsPlaying("fallBack"))
				Zombie.GetComponent<Animation>().CrossFade("fallBack", 0.1f);
		}
		
		//hit
		if(zombieState == ZombieCustomBehavior.AIState.hit1) {
			if(!Zombie.GetComponent<Animation>().IsPlaying("hit1"))
				Zombie.GetComponent<Animation>().CrossFade("hit1", 0.1f);
		}

		//hit
		if (zombieState == ZombieCustomBehavior.AIState.hit2) {
			if(!Zombie.GetComponent<Animation>().IsPlaying("hit2"))
				Zombie.GetComponent<Animation>().CrossFade("hit2", 0.1f);
		}

		//attacking			
		if(zombieState == ZombieCustomBehavior.AIState.attack1)
		{
			// Restarting the clip clears didDamage; while it plays, damage is dealt once after 40%
			// of its length, for example 0.6 seconds into a 1.5 second clip.
			if(!Zombie.GetComponent<Animation>().IsPlaying("attack1"))
			{
				didDamage = false;
				Zombie.GetComponent<Animation>().CrossFade("attack1",0.1f);
			}
			else
			{
				if(!didDamage)
				{
					if(Zombie.GetComponent<Animation>()["attack1"].time / Zombie.GetComponent<Animation>()["attack1"].length > 0.4f)
					{
						DirectorScript.ds.DoDamage(zombieType);
						didDamage = true;
					}
				}
			}
		}

		if(zombieState == ZombieCustomBehavior.AIState.attack2)
		{
			// Same once-per-play damage rule as attack1.
			if(!Zombie.GetComponent<Animation>().IsPlaying("attack2"))
			{
				didDamage = false;
				Zombie.GetComponent<Animation>().CrossFade("attack2",0.1f);
			}
			else
			{
				if(!didDamage)
				{
					if(Zombie.GetComponent<Animation>()["attack2"].time / Zombie.GetComponent<Animation>()["attack2"].length > 0.4f)
					{
						DirectorScript.ds.DoDamage(zombieType);
						didDamage = true;
					}
				}
			}
		}
	}
}
