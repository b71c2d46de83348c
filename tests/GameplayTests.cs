/*
 * Gameplay tests that start the level with Play or Host.Start, move things with put, hold and axis
 * commands or Spawn prefab clones, step the loop with run, and then read transforms, velocities,
 * sounds, emitters and HUD draws from the stub scene. Frame counts sit around whole seconds at 50
 * frames each: 400 frames for the eight-second soundtrack delay, 800 for the sixteen-second steak
 * and 25 between half-second hits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Commands;
using Object = UnityEngine.Object;

public class GameplayTests
{
	static PlayerController Controller => GameObject.Find("Player").GetComponent<PlayerController>();
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	static ParticleEmitter Emitter(string name) => GameObject.Find(name).GetComponent<ParticleEmitter>();
	static AudioSource Sound(string name) => GameObject.Find(name).audio;
	/// <summary>
	/// Finds the newest copy of a prefab: Instantiate appends (Clone) to the name, and
	/// LastOrDefault takes the last matching entry of Engine.scene, or null if there is none.
	/// </summary>
	static GameObject Clone(string prefix) => Engine.scene.LastOrDefault(g => g.name.StartsWith(prefix) && g.name.EndsWith("(Clone)"));
	/// <summary>The HUD's health bar: 137 wide at full health.</summary>
	static float Health => Engine.draws.Single(d => d.content == "healthBarFiller").rect.width / 137 * 100;
	/// <summary>
	/// Instantiate returns the clone's counterpart of the prefab component passed, so the cast to
	/// Transform holds; y is always 0 and the rotation is identity.
	/// </summary>
	static Transform Spawn(Transform prefab, float x, float z) => (Transform)Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);

	[Fact]
	public void CameraSitsBehindAndAboveThePlayerByHisYawAndPitch()
	{
		Play();
		Exec("axis Mouse X 45", "run 1", "axis Mouse X 0", "run 50");
		var camera = GameObject.Find("Main Camera").transform;
		var pivot = GameObject.Find("Player").transform.position + new Vector3(0, 3, 0);
		// One frame of Mouse X at 45 must leave a yaw of 90, and the 50 still frames let the
		// camera settle at a pitch of 30.
		Assert.Equal("(30.00, 90.00, 0.00)", camera.eulerAngles.ToString());
		// The camera sits 5 units back along its own view line from a pivot 3 above the player,
		// compared at two decimals.
		Assert.Equal((pivot - camera.forward * 5).ToString(), camera.position.ToString());
	}

	[Fact]
	public void PlayerMovesAlongHisFacingChainedToTheFatMan()
	{
		Play();
		var player = GameObject.Find("Player").transform;
		var chain = GameObject.Find("chain");
		var guy = GameObject.Find("small_guy2").animation;
		// Worked: 4 * 100 / 7 = 57.14, so the expected time is 42.86 / 24, about 1.79, within
		// 0.01.
		Assert.Equal((100 - 4 * 100 / 7f) / 24, chain.animation["idle"].time, 0.01);

		Exec("axis Mouse X 45", "run 1", "axis Mouse X 0", "hold w", "run 20");
		Assert.Equal(90, player.eulerAngles.y, 0.01);
		Assert.True(player.position.x > 1);
		Assert.Equal(-4, player.position.z, 0.01);
		Assert.Equal(1, guy["walk"].weight);
		Assert.True(Emitter("dust_smallguy").emit);

		Exec("release w", "hold a", "run 5");
		Assert.Equal(1, guy["strafeleft"].weight);
		Exec("release a", "put Player 0 0 -20", "run 1");
		// From (0, 0, -20) the player is pulled within one frame to 7 from the fat man, and the
		// chain hangs 1 above him.
		Assert.Equal(7, (player.position - GameObject.Find("FatGuy").transform.position).magnitude, 0.1);
		Assert.Equal(0, (player.position + Vector3.up - chain.transform.position).magnitude, 0.1);
	}

	[Fact]
	public void HeldFireChargesTheThrowAndReleaseThrowsASteak()
	{
		Play();
		var decal = GameObject.Find("Aimdecal").GetComponent<MeshRenderer>();
		Exec("hold Fire1", "run 50");
		Assert.Contains(Engine.draws, d => d.content == "progressBarFull" && d.rect.width == 139);
		Assert.True(decal.enabled);

		Exec("release Fire1", "run 1");
		var steak = Tagged("Steak").Single();
		Assert.Equal("(0.00, 0.00, -2.00)", steak.transform.position.ToString());
		Assert.Equal(20, steak.rigidbody.velocity.magnitude, 0.01);
		Assert.NotNull(Clone("throw"));
		Assert.Equal(1, GameObject.Find("small_guy2").animation["throw"].weight);
		Exec("run 16");
		Assert.False(decal.enabled);
	}

	[Fact]
	public void SteakNobodyEatsIsGoneAfterSixteenSeconds()
	{
		Host.Start("game");
		var steak = Spawn(GameObject.Find("Player").GetComponent<SteakThrowing>().steakpref, 0, 10);
		// Sixteen seconds is 800 frames, so the steak must still exist at 740 frames and be gone
		// by 860.
		Exec("run 740");
		Assert.True(steak);
		Exec("run 120");
		Assert.False(steak);
	}

	[Fact]
	public void FatManPunchesANearSoldierAway()
	{
		Play();
		var soldier = Tagged("Enemy").Single();
		Exec("put roman(Clone) 0 0 2.5", "run 1");
		Assert.True(soldier.rigidbody.velocity.y > 20);
		Assert.Equal(1, Controller.score);
		// Counts active objects with a Debris component; the component in the lambda becomes a
		// bool through Object's implicit operator, which is false for null.
		Assert.Single(Engine.scene, g => g.active && g.GetComponent<Debris>());
		Assert.NotNull(Clone("punch"));
		Assert.Equal(1, Clone("scream").audio.pitch);
		Assert.All(new[] { "Blood_particle", "stars", "boingtext" }, e => Assert.Equal(1, Emitter(e).particleCount));
		Exec("run 75");
		Assert.False(soldier);
	}

	[Fact]
	public void FatManTurnsToTheNearestSteakAndEatsIt()
	{
		Play();
		var prefab = GameObject.Find("Player").GetComponent<SteakThrowing>().steakpref;
		var near = Spawn(prefab, 6, 0);
		var far = Spawn(prefab, -15, 0);
		var fatGuy = GameObject.Find("FatGuy").transform;
		Exec("run 10");
		// The near steak is at x 6 and the far one at x -15, so after 10 frames the fat man must
		// face +x; 150 frames later only the near one has been eaten.
		Assert.True(fatGuy.forward.x > 0.5);
		Exec("run 150");
		Assert.False(near);
		Assert.True(far);
		Assert.True(fatGuy.position.x > 4);
	}

	[Fact]
	public void ArmouredSoldierIsStunnedFirstAndLaunchedOnALaterPunch()
	{
		Play();
		var soldier = Tagged("Enemy").Single().GetComponent<EnemyController>();
		soldier.SetType(1);
		Exec("put roman(Clone) 0 0 3.2", "run 30");
		// At 3.2 the armoured soldier is only stunned: rotation frozen, no score, pushed past z 3.
		// He recovers 140 frames later, and within 100 more a punch scores him, with a scream
		// pitch of 0.7 against 1 for a plain soldier.
		Assert.True(soldier.stunned);
		Assert.True(Emitter("star_stunned").emit);
		Assert.Equal(RigidbodyConstraints.FreezeRotation, soldier.rigidbody.constraints);
		Assert.Equal(0, Controller.score);
		Assert.True(soldier.transform.position.z > 3);

		Exec("run 140");
		Assert.False(soldier.stunned);
		Exec("run 100");
		Assert.Equal(1, Controller.score);
		Assert.Equal(0.7f, Clone("scream").audio.pitch);
	}

	[Fact]
	public void FatManKnocksANearPlayerBack()
	{
		Play();
		Exec("put Player 0 0 -2", "run 1");
		var velocity = GameObject.Find("Player").rigidbody.velocity;
		Assert.True(velocity.y > 20 && velocity.z < -20);
		Assert.Equal(95, Health, 0.01);
	}

	[Fact]
	public void SoldierWalksToThePlayerAndHitsHimEveryHalfSecond()
	{
		Play();
		var soldier = Tagged("Enemy").Single().transform;
		Exec("run 50");
		Assert.InRange(soldier.position.z, 10, 17);
		Exec("put Player 6 0 0", "put roman(Clone) 6 0 1", "run 2");
		Assert.Equal(99, Health, 0.01);
		Assert.NotNull(Clone("swordhit"));
		Assert.Equal(1, Emitter("Blood_particle").particleCount);
		// Hits land 25 frames apart: the first comes within 2 frames, the next 24 bring none, and
		// the frame after that brings the second.
		Exec("run 24");
		Assert.Equal(99, Health, 0.01);
		Exec("run 1");
		Assert.Equal(98, Health, 0.01);
	}

	[Fact]
	public void SoldierTypesLookAndHitDifferently()
	{
		// Type 1 is larger and deals 1.25 a hit; type 2 is smaller, deals 0.75 and idles at speed
		// 1.4. Play reloads the level each time, so health restarts at 100.
		foreach (var (type, scale, texture, damage) in new[] { (1, 1.25f, "romanArmor_diffuse", 1.25f), (2, 0.8f, "romanSpeed_diffuse", 0.75f) })
		{
			Play();
			var soldier = Tagged("Enemy").Single();
			soldier.GetComponent<EnemyController>().SetType(type);
			Assert.Equal(scale, soldier.transform.localScale.x);
			Assert.Equal(texture, soldier.GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
			Assert.Equal(type == 2 ? 1.4f : 1, soldier.animation["idle"].speed);
			Exec("put Player 6 0 0", "put roman(Clone) 6 0 1", "run 2");
			Assert.Equal(100 - damage, Health, 0.01);
		}
	}

	[Fact]
	public void StunnedSoldierNeitherMovesNorHits()
	{
		Play();
		var soldier = Tagged("Enemy").Single().GetComponent<EnemyController>();
		// GetStunned is started by hand, so for 10 frames the soldier must keep his spot at (6, 0,
		// 1) and deal no damage.
		soldier.StartCoroutine(soldier.GetStunned());
		Exec("put Player 6 0 0", "put roman(Clone) 6 0 1", "run 10");
		Assert.Equal("(6.00, 0.00, 1.00)", soldier.transform.position.ToString());
		Assert.Equal(100, Health);
	}

	[Fact]
	public void FirstKillScoreThreeAndAClearedArenaBringTheNextWaves()
	{
		Play();
		Assert.Equal(GameObject.Find("SpawnPoint0").transform.position.ToString(), Tagged("Enemy").Single().transform.position.ToString());
		Controller.UpdateScore(1);
		Exec("run 1");
		// Traced counts: one kill brings 3 soldiers, a score of 3 makes 4, and 80 more frames make
		// 7; once all are destroyed, one appears within 2 frames and there are 8 after 200 more.
		Assert.Equal(3, Tagged("Enemy").Length);
		Controller.UpdateScore(1);
		Controller.UpdateScore(1);
		Exec("run 1");
		Assert.Equal(4, Tagged("Enemy").Length);
		Exec("run 80");
		Assert.Equal(7, Tagged("Enemy").Length);

		foreach (var soldier in Tagged("Enemy")) Object.Destroy(soldier);
		Exec("run 2");
		Assert.Single(Tagged("Enemy"));
		Exec("run 200");
		Assert.Equal(8, Tagged("Enemy").Length);
	}

	[Fact]
	public void WavesEightAndTwelveBringArmouredAndFastSoldiers()
	{
		foreach (var (wave, scale) in new[] { (8, 1.25f), (12, 0.8f) })
		{
			Play();
			var spawner = GameObject.Find("Player").GetComponent<EnemySpawner>();
			spawner.StartCoroutine(spawner.SpawnWave(wave));
			Exec("run 180");
			Assert.Equal(8, Tagged("Enemy").Count(e => e.transform.localScale.x == scale));
		}
	}

	[Fact]
	public void MouseAppearsOnTheRingAfterThreeThousandFramesWithoutOne()
	{
		Play();
		Controller.UpdateScore(1);
		Exec("run 1");
		foreach (var soldier in Tagged("Enemy")) Object.Destroy(soldier);
		var frames = 0;
		// The 4000 cap ends the loop if no mouse ever appears; the first mouse must come between
		// 2990 and 3000 frames, 15 from the origin in x and z.
		while (Tagged("Mouse").Length == 0 && frames < 4000)
		{
			Exec("run 1");
			frames++;
		}
		Assert.InRange(frames, 2990, 3000);
		var position = Tagged("Mouse").Single().transform.position;
		Assert.Equal(15, new Vector3(position.x, 0, position.z).magnitude, 0.01);
	}

	[Fact]
	public void MouseMakesTheFatManPanicUntilThePlayerSquashesIt()
	{
		Play();
		// The mouse comes from behind the fat man, and the player stands clear of its path.
		Exec("put Player 6 0 0");
		var mouse = Spawn(GameObject.Find("Player").GetComponent<EnemySpawner>().mouseprefab, 0, -6);
		var fatGuy = GameObject.Find("FatGuy");
		// Waits up to 400 frames for the tears to start, so the 20-frame checks that follow are
		// timed from that moment.
		for (var i = 0; i < 400 && !Emitter("tears").emit; i++) Exec("run 1");
		Assert.True(Sound("femalescream").isPlaying);
		Exec("run 20");
		Assert.True(Emitter("tears").emit);
		Assert.True(Vector3.Dot(fatGuy.rigidbody.velocity, mouse.position - fatGuy.transform.position) < 0);
		// The scream is stopped by hand and must not start again in the next 20 frames.
		Sound("femalescream").isPlaying = false;
		Exec("run 20");
		Assert.False(Sound("femalescream").isPlaying);

		GameObject.Find("Player").transform.position = mouse.position;
		Exec("run 1");
		Assert.Empty(Tagged("Mouse"));
		Assert.Equal(1, Emitter("splat").particleCount);
		Assert.True(Sound("splatsound").isPlaying);
		Exec("run 1");
		Assert.False(Emitter("tears").emit);
	}

	[Fact]
	public void FifteenKillsReachTheFirstRankForFiveSeconds()
	{
		Play();
		for (var i = 0; i < 15; i++) Controller.UpdateScore(1);
		Exec("run 1");
		var box = GameObject.Find("comboBox").GetComponent<GUITexture>();
		Assert.Equal("comboRank01", box.texture.name);
		Assert.True(box.enabled);
		Assert.True(Emitter("confetti_left").emit && Emitter("confetti_right").emit);
		Assert.True(Sound("newrank").isPlaying);
		Assert.Contains(Engine.draws, d => d.content == "15\nMaster Slave\n15\n15");

		Controller.UpdateHealth(-1f);
		// 255 frames is just over five seconds; by then the rank box and confetti are off, and the
		// third HUD line, 15 before, reads 0.
		Exec("run 255");
		Assert.False(box.enabled);
		Assert.False(Emitter("confetti_left").emit);
		Assert.Contains(Engine.draws, d => d.content == "15\nMaster Slave\n0\n15");
	}

	[Fact]
	public void ThirteenThresholdsGiveThirteenTitles()
	{
		Play();
		var ranks = new List<(int, string)>();
		for (var i = 0; i < 1500; i++)
		{
			var title = Controller.currentTitle;
			Controller.UpdateScore(1);
			// Records the score and title at each change; the 1500 steps end exactly on the last
			// threshold.
			if (Controller.currentTitle != title) ranks.Add((Controller.score, Controller.currentTitle));
		}
		Assert.Equal(new[] { (15, "Master Slave"), (30, "Gladiator"), (50, "Legionary"), (80, "Decurion"), (120, "Centurion"), (180, "General"),
			(260, "Senator"), (350, "Caesar"), (450, "Hercules"), (600, "God of Death"), (750, "God of War"), (1000, "King of Gods"), (1500, "Galaxy Slayer") }, ranks);
		Assert.Equal("comboRank13", GameObject.Find("comboBox").GetComponent<GUITexture>().texture.name);
	}

	[Fact]
	public void FanfarePlaysAtTheStartAndTheSoundtrackEightSecondsLater()
	{
		Host.Start("game");
		Exec("run 1");
		Assert.True(Sound("fanfare").isPlaying);
		Exec("run 398");
		// Brackets frame 400, eight seconds in: the soundtrack is off after 399 frames and on by
		// 402.
		Assert.False(Sound("soundtrack").isPlaying);
		Exec("run 3");
		Assert.True(Sound("soundtrack").isPlaying);
	}

	[Fact]
	public void FiveQuickKillsPlayTheBaseballSound()
	{
		Play();
		var prefab = GameObject.Find("Player").GetComponent<EnemySpawner>().enemyprefab;
		Tagged("Enemy").Single().transform.position = new Vector3(0, 0, 2);
		// Four more soldiers ring the origin at radii 2.2 to 2.8 and angles 1.2 to 4.8 radians;
		// for i = 1, x = 2.2 * sin 1.2 ≈ 2.05 and z = 2.2 * cos 1.2 ≈ 0.80.
		for (var i = 1; i < 5; i++) Spawn(prefab, (2 + 0.2f * i) * (float)Math.Sin(i * 1.2), (2 + 0.2f * i) * (float)Math.Cos(i * 1.2));
		Exec("run 40");
		Assert.Equal(5, Controller.score);
		Assert.True(Sound("baseball").isPlaying);
	}

	[Fact]
	public void CrowdIdlesOutOfStepAndDropsVanishAfterThirtySeconds()
	{
		Host.Start("game");
		Exec("run 1");
		var idles = Enumerable.Range(0, 3).Select(i => GameObject.Find("crowd" + i).animation["idle"]).ToList();
		Assert.All(idles, idle => Assert.InRange(idle.time, 1 / 24f, 239 / 24f));
		Assert.All(idles, idle => Assert.Equal(1, idle.weight));
		Assert.True(idles.Select(idle => idle.time).Distinct().Count() > 1);

		var drop = Spawn(GameObject.Find("FatGuy").GetComponent<FatGuyScript>().helmetPrefab, 0, 5);
		Exec("run 1490");
		// Thirty seconds is 1500 frames, so the helmet must exist at 1490 frames and be gone by
		// 1510.
		Assert.True(drop);
		Exec("run 20");
		Assert.False(drop);
	}
}
