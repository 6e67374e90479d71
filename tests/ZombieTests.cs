/*
 * Play-mode tests of zombie behaviour that each open the Main scene, fetch a zombie object or
 * component by name, then move it or spawn hits near it and advance time with Do("wait N") before
 * asserting. Checks read the zombie's state field, its position, the Health text, the director's
 * kill count and the Said log of sounds and log lines.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : PlayTest
{
	[Fact]
	public void Zombies_walk_to_the_barrier_attack_with_sounds_and_hurt_the_player()
	{
		Open("Main");
		ZombieCustomBehavior zombie = Get<ZombieCustomBehavior>("Zombie");
		Do("wait 12");
		// After twelve seconds the zombie must be in one of the two attack states, not merely
		// walking.
		Assert.Contains(zombie.zombieState, new[] { ZombieCustomBehavior.AIState.attack1, ZombieCustomBehavior.AIState.attack2 });
		Assert.InRange(zombie.transform.position.z, 4, 6);
		Assert.InRange(int.Parse(Text("Health")), 1, 99);
		Assert.Contains("sound: zombieGrowl", Said);
		Assert.Contains("sound: zombieAttack", Said);
	}

	[Fact]
	public void A_zombie_that_falls_out_of_the_world_is_counted_once_and_removed()
	{
		Open("Main");
		GameObject zombie = GameObject.Find("Zombie");
		zombie.transform.position = new Vector3(0, -150, 20);
		Do("wait 1.5");
		Assert.Equal(1, DirectorScript.ds.zombiesKilledThisRound);
		// Unity's overloaded equality reports a destroyed object as null, so this passes once the
		// zombie has been destroyed.
		Assert.True(zombie == null);
	}

	[Fact]
	public void A_zombie_within_reach_of_the_target_attacks_it()
	{
		Open("Main");
		ZombieCustomBehavior zombie = Get<ZombieCustomBehavior>("Zombie");
		zombie.transform.position = new Vector3(0, 0, 3);
		Do("wait 0.05");
		Assert.Contains(zombie.zombieState, new[] { ZombieCustomBehavior.AIState.attack1, ZombieCustomBehavior.AIState.attack2 });
	}

	[Fact]
	public void The_simple_zombie_attacks_at_the_barrier()
	{
		Open("Main");
		ZombieBasicBehavior zombie = Get<ZombieBasicBehavior>("SimpleZombie");
		zombie.transform.position = new Vector3(0, 0, 5.6f);
		zombie.transform.LookAt(Vector3.zero);
		Do("wait 1");
		Assert.Contains("log: Barrier found", Said);
		Assert.InRange(zombie.zombieState, 10, 11);
	}

	[Fact]
	public void The_simple_zombie_loses_one_HP_per_cooldown_to_bullet_hits_and_dies()
	{
		Open("Main");
		ZombieBasicBehavior zombie = Get<ZombieBasicBehavior>("SimpleZombie");
		GameObject hit = Get<zombieguns>("Guns").explosion;
		// Two hits spawned together cost only one HP, as the assert below shows, because both land
		// within one cooldown.
		Object.Instantiate(hit, zombie.transform.position, Quaternion.identity);
		Object.Instantiate(hit, zombie.transform.position, Quaternion.identity);
		Do("wait 0.1");
		Assert.Equal(2, zombie.HP);
		Assert.InRange(zombie.zombieState, 8, 9);
		// Waiting 0.7 seconds lets the cooldown pass so that the next hit counts again.
		Do("wait 0.7");
		Object.Instantiate(hit, zombie.transform.position, Quaternion.identity);
		Do("wait 0.1");
		Assert.Equal(1, zombie.HP);
		Object.Instantiate(hit, zombie.transform.position, Quaternion.identity);
		Do("wait 0.1");
		Assert.Equal(7, zombie.zombieState);
		Do("wait 1.5");
		Assert.True(zombie == null);
	}

	[Fact]
	public void A_zombie_sound_plays_once_through_an_object_that_is_removed_after_the_clip()
	{
		Open("Main");
		ZombieSounds sounds = GameObject.Find("Zombie").transform.GetChild(0).GetComponent<ZombieSounds>();
		sounds.Hurt();
		GameObject ona = GameObject.Find("ona");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "ona");
		// A split that yields two parts means the hurt sound was reported exactly once.
		Assert.Equal(2, Said.Split("sound: zombieHurt").Length);
		Do("wait 0.65");
		Assert.True(ona == null);
	}
}
