/*
 * Opens Main and drives rounds partly through touches and presses and partly through direct calls
 * on DirectorScript.ds. It checks the score, health and saved prefs, the BONUS pref, the pause and
 * quit menus, and the ad offer after a round. It also covers the radar, the platform turn and
 * screenshots. The pause menu is judged by its x position: 0 when shown, 3000 after Continue.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RoundTests : PlayTest
{
	[Fact]
	public void A_kill_adds_the_streak_to_the_score_and_saves_all_kills()
	{
		PlayerPrefs.SetInt("ZombiesKilled", 10);
		Open("Main");
		DirectorScript.ds.scoreStreak = 3;
		DirectorScript.ds.ZombieKilled();
		// A streak of 3 added to a score of 0 shows as 3, padded to nine digits.
		Assert.Equal("000000003", Text("Score"));
		Assert.Equal(11, PlayerPrefs.GetInt("ZombiesKilled"));
		Assert.Equal(1, DirectorScript.ds.zombiesKilledThisRound);
	}

	[Fact]
	public void Swings_take_health_by_zombie_type_not_while_invincible_and_end_the_round_at_zero()
	{
		Open("Main");
		Do("wait 0.1");
		DirectorScript ds = DirectorScript.ds;
		ds.invincible = true;
		ds.DoDamage(2);
		Assert.Equal("100", Text("Health"));
		ds.invincible = false;
		ds.DoDamage(2);
		// A type 2 swing costs 3 health, taking 100 to 97.
		Assert.Equal("97", Text("Health"));
		for (int i = 0; i < 49; i++) ds.DoDamage(1);
		// Forty-nine type 1 swings must take the remaining 97 down to a shown 0, not a negative
		// number.
		Assert.Equal("0", Text("Health"));
		Assert.False(ds.inControl);
		Assert.Equal(0, PauseMenuX);
		Do("wait 1.1");
		// 1.1 seconds after death, the pistol object can no longer be found.
		Assert.Null(GameObject.Find("Pistol"));
	}

	[Fact]
	public void Each_bonus_applies_once()
	{
		PlayerPrefs.SetInt("BONUS", 1);
		Open("Main");
		Assert.Equal("200", Text("Health"));
		Assert.Equal(0, PlayerPrefs.GetInt("BONUS"));
		PlayerPrefs.SetInt("BONUS", 3);
		// Each Open starts a new round: BONUS 3 gives 250 points and health is back at 100, and
		// the third open shows the bonus was used up.
		Open("Main");
		Assert.Equal("000000250", Text("Score"));
		Assert.Equal("100", Text("Health"));
		Open("Main");
		Assert.Equal("000000000", Text("Score"));
	}

	[Fact]
	public void The_round_is_won_when_the_last_zombie_dies_keeps_the_best_score_and_offers_the_weapon_unlocked()
	{
		PlayerPrefs.SetInt("ZombiesKilled", 248);
		Open("Main");
		Do("wait 0.1");
		DirectorScript ds = DirectorScript.ds;
		ds.scoreStreak = 5;
		// FindGameObjectsWithTag returns a fresh array, so kills inside the loop do not change
		// what it iterates, and control must hold until the last call.
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("zombie"))
		{
			Assert.True(ds.inControl);
			ds.ZombieKilled();
		}
		Assert.False(ds.inControl);
		Assert.Equal(20, PlayerPrefs.GetInt("BestScore"));
		Assert.Contains("BEST: 20", Text("BestScore"));
		Assert.EndsWith("MAS-36 Rifle?", Text("MessageBlock"));
		Do("press Yes");
		Assert.Equal("Store", Level);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentWeapon"));
	}

	[Fact]
	public void Pause_stops_play_and_Continue_resumes_it()
	{
		Open("Main");
		Do("wait 1.1", "press Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PauseMenuX);
		Do("press Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(3000, PauseMenuX);
		Assert.Equal("Main", Level);
	}

	[Fact]
	public void Pause_menu_buttons_toggle_GM_and_sound_and_ask_before_quitting_to_the_store()
	{
		Open("Main");
		Do("wait 1.1", "press Pause", "press GM");
		Assert.True(DirectorScript.ds.invincible);
		Assert.Equal("GM: ON", Get<ButtonScript>("GM").text);
		Assert.Contains("label: FPS:", Said);
		Do("press Sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		// With sound off, the speaker's texture is shifted by half its width.
		Assert.Equal(0.5f, Get<Renderer>("Speaker").material.mainTextureOffset.x);
		Do("press Score", "press ChangeWeapons");
		Assert.StartsWith("Do you want to quit", Text("MessageBlock"));
		Do("press No");
		Assert.NotNull(GameObject.Find("Continue"));
		Do("press ChangeWeapons", "press Yes");
		Assert.Equal("Store", Level);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void After_a_round_Continue_offers_a_bonus_that_a_finished_ad_keeps_for_the_next_round()
	{
		Open("Main");
		Do("wait 0.1");
		// The ad stub is ready only once Initialize has been called.
		MPC.AdStart();
		DirectorScript.ds.EndRound();
		Do("press Continue");
		Assert.StartsWith("Bonus: Earn", Text("MessageBlock"));
		int bonus = PlayerPrefs.GetInt("BONUS");
		Assert.InRange(bonus, 1, 3);
		Do("press Yes");
		Assert.Contains("ad: shown", Said);
		// The stub's Show reports Finished at once, so the drawn bonus of 1 to 3 stays saved.
		Assert.Equal(bonus, PlayerPrefs.GetInt("BONUS"));
		Assert.Equal("Main", Level);
	}

	[Fact]
	public void A_bonus_is_cleared_by_an_unfinished_ad_or_by_No()
	{
		Open("Main");
		Do("wait 0.1");
		MPC.AdStart();
		DirectorScript.ds.EndRound();
		Do("press Continue");
		// The result handler is called directly with Skipped, standing for an ad left before its
		// end.
		MPC.HandleShowResult(ShowResult.Skipped);
		Assert.Equal(0, PlayerPrefs.GetInt("BONUS"));
		Do("wait 0.1");
		DirectorScript.ds.EndRound();
		Do("press Continue");
		Assert.NotEqual(0, PlayerPrefs.GetInt("BONUS"));
		Do("press No", "wait 0.05");
		Assert.Equal(0, PlayerPrefs.GetInt("BONUS"));
		Assert.True(DirectorScript.ds.inControl);
	}

	[Fact]
	public void Leaving_the_app_during_play_pauses_it()
	{
		Open("Logo");
		Open("Main");
		Do("wait 0.1", "background");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, PauseMenuX);
	}

	[Fact]
	public void The_radar_shows_near_zombies_hides_far_ones_and_marks_close_ones()
	{
		Open("Main");
		Do("wait 0.1");
		Transform middle = GameObject.Find("Middle").transform;
		Assert.Equal(4, middle.childCount);
		Assert.Equal("radarNormal", middle.GetChild(0).GetComponent<Renderer>().material.name);
		Assert.False(middle.GetChild(3).GetComponent<Renderer>().enabled);
		// Moving the first zombie to (0, 0, 4) should switch its blip to the attack material and
		// turn the radar to 270 degrees.
		GameObject.Find("Zombie").transform.position = new Vector3(0, 0, 4);
		Do("wait 0.05");
		Assert.Equal("radarAttack", middle.GetChild(0).GetComponent<Renderer>().material.name);
		Assert.Equal(270, middle.localEulerAngles.z, 2);
		RadarScript radar = middle.GetComponent<RadarScript>();
		// A null entry and an extra entry for the zombie in the blip list must not make the game
		// print an error.
		radar.blips.Add(null);
		radar.blips.Add(GameObject.Find("Zombie"));
		Do("wait 0.05");
		Assert.DoesNotContain("error", Said);
	}

	[Fact]
	public void The_platform_eases_toward_the_forward_point_once_a_second_at_most_and_the_radar_turns_with_it()
	{
		Open("Main");
		PlayerPlatformScript platform = Get<PlayerPlatformScript>("PlayerPlatform");
		platform.forwardPoint.transform.position = new Vector3(-1, 0, 1);
		platform.FaceForward();
		// The second call right after the first must not add to the turn, leaving the angle at 45.
		platform.FaceForward();
		Assert.Equal(45, platform.adjustmentAngle, 3);
		Do("wait 0.1");
		Assert.InRange(platform.transform.eulerAngles.y, 1, 44);
		Do("wait 1");
		Assert.Equal(45, platform.transform.eulerAngles.y, 1);
		// The radar turns the opposite way to the platform: 360 − 45 = 315.
		Assert.Equal(315, GameObject.Find("Middle").transform.localEulerAngles.z, 1);
		platform.FaceForward();
		Assert.Equal(45, platform.adjustmentAngle, 1);
	}

	[Fact]
	public void TargetAngle_keeps_its_object_aimed_at_CenterPoint()
	{
		Open("Main");
		Transform arrow = GameObject.Find("Arrow").transform;
		GameObject.Find("CenterPoint").transform.position = new Vector3(3, 0, 0);
		Do("wait 0.05");
		Vector3 toCenter = (GameObject.Find("CenterPoint").transform.position - arrow.position).normalized;
		// The arrow's up axis must point at CenterPoint to within 0.01.
		Assert.True((arrow.rotation * Vector3.up - toCenter).magnitude < 0.01f);
	}

	[Fact]
	public void K_takes_a_screenshot_at_each_size_with_its_size_factor()
	{
		Screen.height = 621;
		Open("Main");
		Do("key K", "wait 0.05");
		// The height goes back to 1080 before any assertion, so a failing check leaves no 621 for
		// later tests; the 1242 expected below is 621 doubled, the 2x shot.
		Screen.height = 1080;
		Assert.Matches("Screenshot 2208x1242 [0-9.]+\\.png at 2x", Said);
		Assert.Matches("Screenshot 2732x2048 [0-9.]+\\.png at 4x", Said);
	}
}
