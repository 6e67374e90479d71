using UnityEngine;
using System;

[Serializable]
public class BestScoreScript : MonoBehaviour
{
	public static BestScoreScript bs;
	private TextMesh tm;
	
	public virtual void Awake(){
		bs = this;
		tm = GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	public virtual void UpdateValues(int score, int zombiesKilled, int zombiesKilledThisRound){
		// The best score is kept between rounds and raised when beaten.
		int best = PlayerPrefs.GetInt("BestScore", 0);
		if(score > best){
			best = score;
			PlayerPrefs.SetInt("BestScore", best);
		}
		tm.text = "SCORE: " + score + "\nBEST: " + best + "\nKILLS THIS ROUND: " + zombiesKilledThisRound + "\nALL KILLS: " + zombiesKilled;
	}
}
