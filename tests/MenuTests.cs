/*
 * Plays the menu scenes (Logo, MainMenu, About, Store and the loading scenes) through waits and
 * button presses. After each step it checks which level is loaded, the prefs that were saved and
 * the texts the store shows.
 */
using UnityEngine;
using Xunit;

public class MenuTests : PlayTest
{
	[Fact]
	public void Logo_opens_the_main_menu_after_two_seconds_and_Play_opens_Main()
	{
		Open("Logo");
		Do("wait 1.8");
		Assert.Equal("Logo", Level);
		// The switch to MainMenu must come between 1.8 and 2.1 seconds after the logo opens.
		Do("wait 0.3");
		Assert.Equal("MainMenu", Level);
		Assert.True(MPC.AdAvailable());
		Do("press Play");
		Assert.Equal("Main", Level);
		Assert.Equal("Play", PlayerPrefs.GetString("MODE"));
	}

	[Fact]
	public void Menu_buttons_open_their_scenes_another_word_is_printed_and_the_zombie_idles_at_half_speed()
	{
		Open("MainMenu");
		Assert.Equal(0.5f, Get<Animation>("MenuZombie")["idle"].speed);
		Do("press About");
		Assert.Equal("About", Level);
		// About replaced the menu, so the menu is opened again before the next press.
		Open("MainMenu");
		Do("press Store");
		Assert.Equal("Store", Level);
		Get<MainMenuScript>("Menu").ButtonPress("Credits");
		Assert.Contains("log: Credits", Said);
		Assert.Equal("Store", Level);
	}

	[Fact]
	public void Loading_fades_in_to_LoadingMain_which_places_Right_at_the_edge_and_opens_Main_where_it_fades_out()
	{
		Open("About");
		new GameObject("Fade").AddComponent<LoadingScript>().fadeOutTexture = new Texture2D();
		Do("wait 0.6");
		Assert.Equal("About", Level);
		Do("wait 0.3");
		Assert.Contains("scene: LoadingMain", Said);
		Assert.Equal("Main", Level);

		Open("LoadingMain");
		// The expected 8.889 equals 5 × 1920 / 1080, the half width of an orthographic view of
		// size 5 on a 1920 by 1080 screen, so Right sits at the edge.
		Assert.Equal(1920f * 5 / 1080, GameObject.Find("Right").transform.localPosition.x, 3);
		Do("wait 0.05");
		Assert.Equal("Main", Level);
		Assert.NotNull(GameObject.Find("Fader"));
		Do("wait 0.8");
		Assert.Null(GameObject.Find("Fader"));
	}

	// The weapons stand at screen x 528, the rifle at y 648 and the shotgun at y 216.
	[Fact]
	public void Store_picks_the_nearest_weapon_and_shows_its_price_or_lock_from_the_saved_kills()
	{
		PlayerPrefs.SetInt("ZombiesKilled", 300);
		Open("Store");
		Do("hold 528 630", "release");
		Assert.Equal("MAS-36 Rifle", Text("Title"));
		Assert.Equal("", Text("Price"));
		Assert.Equal("PLAY", Get<ButtonScript>("Play").text);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentWeapon"));

		Do("hold 528 240", "release");
		Assert.Equal("SPAS-12 Shotgun", Text("Title"));
		// 300 saved kills plus the 1950 still needed put the shotgun's unlock at 2250 kills.
		Assert.Equal("LOCKED - KILL 1950 MORE ZOMBIES", Text("Price"));
		Assert.True(Get<StoreScrollScript>("Store").locked.activeInHierarchy);
		Do("press LOCKED");
		Assert.Contains("log: LOCKED", Said);
		Assert.Equal("Store", Level);
	}

	[Fact]
	public void Store_play_button_of_an_unlocked_weapon_opens_Main()
	{
		Open("Store");
		Do("press Play");
		Assert.Equal("Main", Level);
	}
}
