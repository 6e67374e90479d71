using UnityEngine;
using System;

[Serializable]
public class DirectorScript : MonoBehaviour
{
	public static DirectorScript ds;
	public RadarScript radar;
	
	// Out of control means between rounds.
	public bool inControl;
	public bool invincible;
	public int scoreStreak;
	public int highScoreStreak;
	public int zombieScore;
	public int zombiesKilled;
	public int zombiesKilledThisRound;
	
	private int health = 100;
	private int zombiesInRound;
	
	public virtual void Awake(){
		ds = this;
	}
	
	public virtual void Start(){
		// BONUS 1 and 3 apply once; 2, double ammo, is applied by zombieguns.
		if(PlayerPrefs.GetInt("BONUS", 0) == 1){
			health *= 2;
			PlayerPrefs.SetInt("BONUS", 0);
		}
		else if(PlayerPrefs.GetInt("BONUS", 0) == 3){
			zombieScore = 250;
			PlayerPrefs.SetInt("BONUS", 0);
		}
		zombiesKilled = PlayerPrefs.GetInt("ZombiesKilled", 0);
		
		// The round's zombies are those in the scene now; each shows on the radar.
		GameObject[] zombies = GameObject.FindGameObjectsWithTag("zombie");
		zombiesInRound = zombies.Length;
		radar.blips.AddRange(zombies);
		
		HealthScript.hs.SetValue(health);
		ScoreScript.ss.SetValue(zombieScore);
		inControl = true;
	}
	
	public virtual void DoDamage(int zombieType){
		if(invincible || !inControl) return;
		
		// A swing takes 1 for the female, 2 for the male and 3 for the fat zombie.
		health = Mathf.Max(health - (zombieType + 1), 0);
		HealthScript.hs.SetValue(health);
		if(health == 0)
			EndRound();
	}
	
	public virtual void ZombieKilled(){
		zombieScore += scoreStreak;
		zombiesKilledThisRound++;
		zombiesKilled++;
		PlayerPrefs.SetInt("ZombiesKilled", zombiesKilled);
		ScoreScript.ss.SetValue(zombieScore);
		
		if(inControl && zombiesKilledThisRound == zombiesInRound)
			EndRound();
	}
	
	public virtual void EndRound(){
		inControl = false;
		zombieguns.zg.PutGunAway();
		BestScoreScript.bs.UpdateValues(zombieScore, zombiesKilled, zombiesKilledThisRound);
		MPC.SocialScore(zombieScore);
		GameObject.Find("PauseMenu").transform.localPosition = new Vector3(0,GameObject.Find("PauseMenu").transform.localPosition.y,GameObject.Find("PauseMenu").transform.localPosition.z);
		
		// Weapon w unlocks at w*w*250 kills, as the store prices it; the best one crossed this
		// round is offered.
		for(int w = 3; w > 0; w--){
			if(zombiesKilled - zombiesKilledThisRound < w*w*250 && zombiesKilled >= w*w*250){
				iPhoneGyroCam.i.SetPauseMessage("EQUIP:" + w);
				break;
			}
		}
	}
}
