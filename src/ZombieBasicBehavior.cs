/*
 * Drives a zombie through a timed, randomly weighted state machine and plays the matching
 * animation on a randomly chosen child model. Start spawns one prefab from createThis under this
 * object and begins in state 2. Each Update runs a countdown; when it expires, the next integer
 * state is drawn from a roll of 0 to 100 weighted by the current state. Update then moves the
 * object forward and cross-fades the clip for the current state. OnTriggerEnter breaks into this
 * loop by setting zombieState and a near-zero countdown, so the reaction takes effect on the next
 * Update.
 */
using UnityEngine;

[System.Serializable]
public class ZombieBasicBehavior : MonoBehaviour
{
	/// <summary>
	/// Current state, 0 to 12; each value has one clip in the action block of Update, and states 1,
	/// 2, 5 and 12 also move forward.
	/// </summary>
	public int zombieState;
	/// <summary>
	/// Holds the chosen successor until the end of the transition block; a roll that matches no
	/// test leaves its previous value in place.
	/// </summary>
	public int newZombieState;
	/// <summary>
	/// Seconds until the next transition; reset to 1.5 to 2.5 on each expiry unless a branch sets
	/// its own value.
	/// </summary>
	public float stateChangerCD;
	public float rndNr;
	public BoxCollider myBoxCollider;
	public GameObject blood;
	public int HP = 3;
	/// <summary>
	/// Seconds left during which an "explo" contact takes no HP.
	/// </summary>
	public float HPCD;
	public GameObject Zombie;
	public virtual void  Start (){
		stateChangerCD = 3;
		zombieState = 2;
		// Picks a whole number from 1 to createThis.Length and then subtracts one to get an index,
		// clamped so that a Random.value of exactly 0 still gives index 0.
		rndNr = Mathf.Ceil(UnityEngine.Random.value*createThis.Length);
		rndNr = Mathf.Clamp(rndNr - 1, 0, createThis.Length - 1);
		// Every state reads this child's Animation component, so createThis must not be empty and
		// each prefab needs one.
		Zombie = (GameObject) Instantiate (createThis[(int)rndNr], transform.position, transform.rotation);
		Zombie.transform.parent = transform;
	}
	
	public GameObject[] createThis;
	/// <summary>
	/// Timers run first, then at most one transition, then the action for the resulting state, so a
	/// new state's animation starts in the same frame.
	/// </summary>
	public virtual void  Update (){
		
		// The hit cooldown counts down in seconds.
		if(HPCD>0)
			HPCD = HPCD - Time.deltaTime;
			
		stateChangerCD -= Time.deltaTime;		
		
		if(stateChangerCD < 0){
			
			// For example, a Random.value of 0.4 schedules the next transition 1.9 seconds later.
			stateChangerCD = 1.5f + UnityEngine.Random.value;
			// stan postoju
			if(zombieState == 0){
				// Each branch tests zombieState, which changes only at the end of this block, so
				// at most one runs per expiry; from standing, a roll below 20 stays, 20 to 30
				// shambles, up to 60 walks and the rest runs.
				rndNr = UnityEngine.Random.value * 100;
				if(rndNr < 20)
					newZombieState = 0;
				
				if(rndNr >= 20 && rndNr <= 30)
					newZombieState = 1;
				
				if(rndNr > 30 && rndNr <= 60)
					newZombieState = 2;
										
				if(rndNr > 60 && rndNr <= 100)
					newZombieState = 12;
				
			
			}
			// idzie
			if(zombieState == 1){
			rndNr = UnityEngine.Random.value * 100;
				// From state 1 the rough weights are 20% stand, 55% keep shambling, 5% run, 10%
				// walk and 10% fall forward.
				if(rndNr < 20)
					newZombieState = 0;
				
				if(rndNr >= 20 && rndNr <= 75)
					newZombieState = 1;
				
				if(rndNr > 75 && rndNr <= 80)
					newZombieState = 12;
						
				if(rndNr > 80 && rndNr <= 90)
					newZombieState = 2;
										
				if(rndNr > 90 && rndNr <= 100)
					newZombieState = 3;
				
			}
			
			// biegnie
			if(zombieState == 12){
			rndNr = UnityEngine.Random.value * 100;
				// A roll of exactly 0 matches none of these three tests, so newZombieState keeps
				// its last value.
				if(rndNr > 0 && rndNr <= 20)
					newZombieState = 2;
				
				if(rndNr > 20 && rndNr <= 75)
					newZombieState = 12;
						
				if(rndNr > 75 && rndNr <= 100){
					newZombieState = 3;	
					// The 0.5 second countdown hands the fall (state 3) over to state 4 quickly.
					stateChangerCD = 0.5f;
				}
				
			}
						
			// idzie
			if(zombieState == 2){
				
				rndNr = UnityEngine.Random.value * 100;
				if(rndNr < 20)
					newZombieState = 0;
				
				if(rndNr >= 20 && rndNr <= 60)
					newZombieState = 1;
				
				if(rndNr > 60 && rndNr <= 80)
					newZombieState = 2;
						
				if(rndNr > 80 && rndNr <= 90)
					newZombieState = 12;
						
				if(rndNr > 90 && rndNr <= 100){
					newZombieState = 3;
					stateChangerCD = 0.5f;
				}
			
					
			}
			
			// upada
			if(zombieState == 3){
				// Falling always leads to state 4 after half a second; from there an even roll
				// picks crawling (5) or standing up (6, held for 1 second).
				newZombieState = 4;
				stateChangerCD = 0.5f;
			}
			// zaczyna sie czolgac
			if(zombieState == 4){
				rndNr = UnityEngine.Random.value * 100;
				if(rndNr >= 0 && rndNr <= 50)
					newZombieState = 5;
				
				if(rndNr >50 && rndNr <= 100){
					newZombieState = 6;
					stateChangerCD = 1;
				}
				
			}
			// czolga sie
			if(zombieState == 5){
				rndNr = UnityEngine.Random.value * 100;
				// A crawling zombie keeps crawling on 90% of rolls and stands up on the rest.
				if(rndNr >= 0 && rndNr <= 90)
					newZombieState = 5;
				
				if(rndNr >90 && rndNr <= 100){
					newZombieState = 6;
					stateChangerCD = 1;
				}
			}
			if(zombieState == 6)
				newZombieState = 0; // wstaje			
			
			// upada do tylu 
			if(zombieState == 7){
				// The collider shrinks to zero size and the object is destroyed 1.3 seconds later;
				// the 10 second countdown outlasts that delay, so the branch does not run twice.
				myBoxCollider.size = new Vector3( 0	,0,0);//0 x 0 x 0
				newZombieState = 7;
				Destroy(gameObject, 1.3f);
				stateChangerCD = 10;
				
			}
			// Hit reactions 8 and 9 last one countdown and then return to standing.
			if(zombieState == 8)
				newZombieState = 0;
			if(zombieState == 9)
				newZombieState = 0;
				
			if(zombieState == 10 || zombieState == 11){
				// Ceil of 0 to 2, kept at 1 or more, plus 9 gives 10 or 11, so attacks alternate at
				// random between attack1 and attack2.
				newZombieState = (int) ( Mathf.Clamp(Mathf.Ceil(UnityEngine.Random.value *2), 1, 2) + 9);
				stateChangerCD = 0.5f;
			}
				
			zombieState = newZombieState;
		}
		
		// ACTIONS
		//not move
		if(zombieState == 0)
			if(!Zombie.GetComponent<Animation>().IsPlaying("idle"))
				Zombie.GetComponent<Animation>().CrossFade("idle",0.3f);
		//move
		if(zombieState == 1){
			// Moves 1 unit per second along local forward; running in state 12 moves 3.
			transform.Translate(0,0,1*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("shamble"))
				Zombie.GetComponent<Animation>().CrossFade("shamble",0.3f);
		}
		if(zombieState == 2){
			transform.Translate(0,0,1*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("walk"))
				Zombie.GetComponent<Animation>().CrossFade("walk",0.3f);
		}
		//falling
		if(zombieState == 3)
			if(!Zombie.GetComponent<Animation>().IsPlaying("fallToFace"))
				Zombie.GetComponent<Animation>().CrossFade("fallToFace",0.1f);
		//crawling
		if(zombieState == 4)
			if(!Zombie.GetComponent<Animation>().IsPlaying("beginToCrawl"))
				Zombie.GetComponent<Animation>().CrossFade("beginToCrawl",0.1f);
		
		if(zombieState == 5){
			transform.Translate(0,0,1*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("crawl"))
				Zombie.GetComponent<Animation>().CrossFade("crawl",0.1f);
		}
		//stand up
		if(zombieState == 6)
			if(!Zombie.GetComponent<Animation>().IsPlaying("standUp"))
				Zombie.GetComponent<Animation>().CrossFade("standUp",0.1f);
		//fallback
		if(zombieState == 7)
			if(!Zombie.GetComponent<Animation>().IsPlaying("fallBack"))
				Zombie.GetComponent<Animation>().CrossFade("fallBack",0.1f);
		
		//hit
		if(zombieState == 8)
			if(!Zombie.GetComponent<Animation>().IsPlaying("hit1"))
				Zombie.GetComponent<Animation>().CrossFade("hit1",0.1f);
			
		//hit
		if(zombieState == 9)
			if(!Zombie.GetComponent<Animation>().IsPlaying("hit2"))
				Zombie.GetComponent<Animation>().CrossFade("hit2",0.1f);
		//attacking			
		if(zombieState == 10)
			if(!Zombie.GetComponent<Animation>().IsPlaying("attack1"))
				Zombie.GetComponent<Animation>().CrossFade("attack1",0.1f);
		if(zombieState == 11)
			if(!Zombie.GetComponent<Animation>().IsPlaying("attack2"))
				Zombie.GetComponent<Animation>().CrossFade("attack2",0.1f);
		
		//run
		if(zombieState == 12){
			transform.Translate(0,0,3*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("run"))
				Zombie.GetComponent<Animation>().CrossFade("run",0.3f);
		}
		
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		// Also the number of seconds written to HPCD after a counted hit.
		float reduceStuck = 0.7f;
		
		// A barrier sets attack state 10 with a 0.01 second countdown, so the next Update already
		// rolls attack 10 or 11; a zombie already in state 10 is left alone.
		if((other.tag == "barrier") && (zombieState != 10)){
			Debug.Log("Barrier found");
			zombieState = 10;
			stateChangerCD = 0.01f;
		}
		if(other.tag == "explo"){
							
			// Blood spawns on every "explo" contact, even during the cooldown.
			Instantiate (blood, transform.position, transform.rotation);
						
			// At 1 HP a hit goes straight to dying state 7 without decrementing and without
			// checking HPCD.
			if(HP == 1){
				zombieState = 7;
				stateChangerCD = 0.01f;
			}
			// For example, from HP 3, hits at least 0.7 seconds apart take it to 2 and then 1, and
			// the third sends it to state 7.
			if(HP >1 && HPCD<=0){
				stateChangerCD = 0.7f;
				// Ceil of 0 to 2, clamped to 1 or 2, plus 7 gives hit state 8 or 9.
				zombieState = (int)(7+ Mathf.Clamp(Mathf.Ceil(UnityEngine.Random.value*2), 1, 2) );
				// Further hits within 0.7 seconds take no HP.
				HPCD = reduceStuck;
				HP--;
			}
				
			
		}
		
	}
}
