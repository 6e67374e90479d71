/*
 * Static helpers around Unity Ads and the Social API. Ads initialize only where supported, AdShow
 * plays an ad only when one is ready and sends the outcome to HandleShowResult, and social calls
 * do nothing unless socialEnabled is set.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

[Serializable]
public class MPC : MonoBehaviour
{
    public static bool testMode = false;
    public static bool socialEnabled = false;

    public static void AdStart()
    {
        if (Advertisement.isSupported)
            Advertisement.Initialize("UNITY_ADS_GAME_ID", testMode);
    }

    public static bool AdAvailable()
    {
        if (!Advertisement.isSupported)
            return false;

        return Advertisement.IsReady();
    }

    public static void AdShow()
    { 
		if (MPC.AdAvailable())
		{
			ShowOptions showOptions = new ShowOptions();
    		showOptions.resultCallback = HandleShowResult;
		    Advertisement.Show(null, showOptions);
		}
    }

    /// <summary>
    /// Any result other than Finished clears the BONUS preference, so a skipped or failed ad loses
    /// the bonus; time then resumes, "Main" reloads when DirectorScript.ds.inControl is false, and
    /// the pause menu is moved off-screen to x 3000.
    /// </summary>
    public static void HandleShowResult (ShowResult result)
    {
		if(result.ToString() != "Finished")
        {
			PlayerPrefs.SetInt("BONUS",0);
        }
		Time.timeScale = 1;
		if(!DirectorScript.ds.inControl)
			Application.LoadLevel("Main");

		GameObject.Find("PauseMenu").transform.localPosition = new Vector3(3000,GameObject.Find("PauseMenu").transform.localPosition.y,GameObject.Find("PauseMenu").transform.localPosition.z);
    }

    public static void SocialLogin()
    {
        if (socialEnabled)
        {
            Social.localUser.Authenticate(
                (bool success) => { });
        }
    }

    public static void SocialScore(int score)
    {
        if (socialEnabled)
        {
            // Scores are reported only for an authenticated user and never from the editor.
            if (Social.localUser.authenticated && !Application.isEditor)
            {
                Social.ReportScore(score, "HighScore", (bool success) => { });
            }
        }
    }

    public static void SocialShowLeaderboard()
    {
        if(socialEnabled)
        {
            if (!Social.localUser.authenticated)
                Social.localUser.Authenticate( (bool success) => { });
        }
    }
}
