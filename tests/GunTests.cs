/*
 * Drives the Main scene with scripted waits, touches and direct calls on the game's singletons. It
 * checks each weapon's ammo counter, its firing and reload, how a zombie reacts to body and head
 * hits, the score streak, and where the aim point follows touches. Ammo is read from the Ammo text
 * as rounds left, a slash, and clip size.
 */
using UnityEngine;
using Xunit;

public class GunTests : PlayTest
{
	static void Taps(int count, string at)
	{
		for (int i = 0; i < count; i++) Do("wait 0.6", "tap " + at);
	}

	[Fact]
	public void The_saved_weapon_is_taken_out_with_double_ammo_and_an_automatic_one_fires_while_held()
	{
		// Both prefs are set before Open so the scene reads them when it loads.
		PlayerPrefs.SetInt("CurrentWeapon", 2);
		PlayerPrefs.SetInt("BONUS", 2);
		Open("Main");
		Do("wait 0.1");
		Assert.Equal("40/40", Text("Ammo"));
		Assert.Equal(0, PlayerPrefs.GetInt("BONUS"));
		Do("hold 960 300", "wait 0.5", "release");
		// Half a second of holding must fire between 3 and 10 of the 40 rounds, leaving 30 to 37.
		Assert.InRange(int.Parse(Text("Ammo").Split('/')[0]), 30, 37);
		zombieguns.zg.PutGunAway();
		Do("wait 1.1");
		zombieguns.zg.StartCoroutine(zombieguns.zg.SelectWeapon(2, false));
		Do("wait 0.1");
		Assert.True(zombieguns.zg.guns[2].GetComponent<ZombieGunInterface>().go.GetComponent<Animation>().IsPlaying("TakeOut"));
	}

	[Fact]
	public void A_semi_automatic_gun_fires_once_a_touch_and_reloads_an_empty_clip()
	{
		Open("Main");
		Do("wait 0.1", "hold 960 300", "wait 0.5");
		Assert.Equal("6/7", Text("Ammo"));
		GameObject shot = GameObject.Find("GunShot");
		Assert.NotNull(shot);
		Do("release", "wait 0.3");
		// Assert.Null would still see the live reference; only Object's == operator treats the
		// destroyed object as null.
		Assert.True(shot == null);
		Taps(6, "960 300");
		Assert.Equal("0/7", Text("Ammo"));
		Do("wait 1.5");
		Assert.Equal("7/7", Text("Ammo"));
	}

	[Fact]
	public void The_shotgun_throws_twelve_pellets_and_reloads_shell_by_shell()
	{
		PlayerPrefs.SetInt("CurrentWeapon", 3);
		Open("Main");
		Do("wait 0.1", "tap 960 300");
		Assert.Equal(12, GameObject.FindGameObjectsWithTag("explo").Length);
		// The first tap left 7 of 8 shells, so seven more taps empty the gun.
		Taps(7, "960 300");
		Do("wait 4.5");
		// Only the text lines printed after the last empty counter are searched, so 1/8 and 2/8
		// must each appear as a separate step of the reload.
		string reload = Said.Substring(Said.LastIndexOf("Ammo: 0/8"));
		Assert.Contains("Ammo: 1/8", reload);
		Assert.Contains("Ammo: 2/8", reload);
		Assert.Equal("8/8", Text("Ammo"));
	}

	// The first zombie walks in straight ahead: 960 540 aims at its body, 960 560 at its head.
	[Fact]
	public void A_body_hit_makes_the_zombie_flinch_a_headshot_kills_and_a_miss_resets_the_streak()
	{
		Open("Main");
		ZombieCustomBehavior zombie = Get<ZombieCustomBehavior>("Zombie");
		Do("wait 0.1", "tap 960 540", "wait 0.1");
		Assert.Equal(1, zombie.HP);
		Assert.Contains(zombie.zombieState, new[] { ZombieCustomBehavior.AIState.hit1, ZombieCustomBehavior.AIState.hit2 });
		Do("wait 0.3", "tap 960 560");
		Assert.Equal(ZombieCustomBehavior.AIState.fallback, zombie.zombieState);
		Assert.Equal(1, DirectorScript.ds.scoreStreak);
		Assert.Contains("text Text: +1", Said);
		Assert.NotNull(GameObject.Find("BulletHit"));
		Do("wait 0.3", "tap 960 300");
		Assert.Equal(0, DirectorScript.ds.scoreStreak);
		Do("wait 1.5");
		Assert.Null(GameObject.Find("BulletHit"));
		Assert.Null(GameObject.Find("Points"));
		Assert.Equal(1, DirectorScript.ds.zombiesKilledThisRound);
	}

	[Fact]
	public void The_aim_follows_the_touch_only_in_the_lower_two_thirds_of_the_screen()
	{
		Open("Main");
		Transform aim = GameObject.Find("AimPoint").transform;
		Do("wait 0.1", "tap 960 700");
		float low = aim.position.y;
		Do("wait 0.3", "tap 960 1000");
		float top = aim.position.y;
		Do("wait 0.3", "tap 960 720");
		Assert.True(top > low);
		Assert.Equal(top, aim.position.y, 3);
	}
}
