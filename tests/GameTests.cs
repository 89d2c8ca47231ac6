/*
 * xUnit tests drive the Game scene through Program.Run, with the same commands the host reads from
 * input, and assert on script fields, transforms and engine state. The engine's state lives in
 * static fields shared by every test, so parallel runs are turned off. xUnit builds a new instance
 * for each test, and its constructor clears saved settings, seeds the random generator with 1,
 * selects desktop input, registers the scenes and loads Game.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Random.InitState (1);
		Application.isMobilePlatform = false;
		Program.Register ();
		Application.LoadLevel ("Game");
	}

	/// <summary>
	/// The car is looked up on every access, so after a reload it refers to the new scene's car;
	/// Find returns null for a missing or inactive object.
	/// </summary>
	static pPlayer Player => Find<pPlayer> ("Car_Player");
	static Vector3 Car => Player.transform.position;
	static float Yaw => Player.transform.rotation.eulerAngles.y;
	/// <summary>
	/// The camera is expected at the car plus (17, 25, -10), with y fixed at 25: a car at (0, 0, 5)
	/// gives (17, 25, -5).
	/// </summary>
	static Vector3 CameraSpot => new Vector3 (Car.x + 17, 25, Car.z - 10);

	static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();

	/// <summary>
	/// Command results are discarded; a script exception escapes Run and fails the test.
	/// </summary>
	static void Run (params string[] lines)
	{
		foreach (var line in lines)
		{
			Program.Run (line);
		}
	}

	static GameObject SpawnPolice ()
	{
		// Five seconds of waiting, a touch on the first Spawn, then one frame for the copy to
		// appear.
		Run ("wait 5", "touch Spawn", "wait 0.02");
		return GameObject.Find ("Police(Clone)");
	}

	[Fact]
	public void PlayLoadsTheGameAtFullSpeed ()
	{
		Application.LoadLevel ("Menu");
		// A slowed time scale is set first so the test can see the click restore it to 1.
		Time.timeScale = 0.4f;
		Run ("click SetLevel");
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.NotNull (GameObject.Find ("Car_Player"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ArrowKeysDriveTheCarAndXDrifts ()
	{
		Run ("hold UpArrow 2");
		Assert.True (Car.z > 10);
		float fov = Player.cam.GetComponent<Camera> ().fieldOfView;
		Assert.True (fov > 65);
		// For example, a field of view of 66 means a pitch of 0.3 + 16 / 8 = 2.3.
		Assert.Equal (0.3f + (fov - 50) / 8, Player.cam.GetComponent<AudioSource> ().pitch);
		var speed = Player.GetComponent<Rigidbody> ().velocity.sqrMagnitude;
		Run ("hold X 0.2");
		Assert.True (Player.GetComponent<Rigidbody> ().velocity.sqrMagnitude < speed / 2);
	}

	[Fact]
	public void SteeringTurnsBothWaysAndIsMirroredInReverse ()
	{
		Run ("hold UpArrow,LeftArrow 1");
		Assert.True (Yaw < 0);
		// The argument "Game" is neither bool nor float, so it reaches the LoadLevel method as a
		// string, and the car starts over.
		Run ("click LoadLevel Game", "hold UpArrow,RightArrow 1");
		Assert.True (Yaw > 0);
		Run ("click LoadLevel Game", "hold DownArrow,LeftArrow 1");
		Assert.True (Car.z < 0 && Yaw > 0);
	}

	[Fact]
	public void OnAPhoneTheButtonsDriveAndKeysAreNotRead ()
	{
		Application.isMobilePlatform = true;
		// DownArrow is held, yet the car moves forward, so on a phone keys are ignored.
		Run ("click SetKU true", "hold DownArrow 2");
		Assert.True (Car.z > 10);
		var speed = Player.GetComponent<Rigidbody> ().velocity.sqrMagnitude;
		Run ("click SetKU false", "wait 1");
		Assert.True (Player.GetComponent<Rigidbody> ().velocity.sqrMagnitude < speed / 2);
	}

	[Fact]
	public void CameraFollowsAndShakesAndTheShadowStaysFlatUnderTheCar ()
	{
		Run ("hold UpArrow,RightArrow 1");
		var cam = Player.cam.transform;
		Assert.Equal (CameraSpot, cam.position);
		var shadow = GameObject.Find ("Shadow").transform;
		Assert.Equal (new Vector3 (Car.x, -0.13f, Car.z), shadow.position);
		Assert.Equal (Quaternion.Euler (0, Yaw, 0), shadow.rotation);
		// A shake of 1 must move the camera off its spot, by less than 1.22 after five frames, and
		// be gone within another second.
		Player.camExpEffect = 1;
		Run ("wait 0.1");
		Assert.NotEqual (CameraSpot, cam.position);
		Assert.True (Vector3.Distance (CameraSpot, cam.position) < 1.22f);
		Run ("wait 1");
		Assert.Equal (CameraSpot, cam.position);
	}

	[Fact]
	public void ACoinScoresAndLeavesARisingText ()
	{
		// The first coin is at z = 10, so the rising text copy must keep z = 10.
		Run ("touch Coin", "wait 0.02");
		Assert.Equal (10, Player.scores);
		Assert.Equal (1, Find<AudioSource> ("sndCoin").plays);
		Assert.Equal (2, Engine.objects.Count (o => o.name == "Coin"));
		var text = GameObject.Find ("CoinText(Clone)").transform.position;
		Assert.True (text.y > 0 && text.z == 10);
		Run ("wait 1");
		Assert.Null (GameObject.Find ("CoinText(Clone)"));
	}

	[Fact]
	public void AHealthPickupHealsUpToAHundred ()
	{
		Player.health = 95;
		Run ("touch Health");
		// The pickup adds 10 at once, and the next frame brings 105 down to 100.
		Assert.Equal (105, Player.health);
		Run ("wait 0.02");
		Assert.Equal (100, Player.health);
		Assert.Equal (1, Find<AudioSource> ("sndHealth").plays);
		Assert.Null (GameObject.Find ("Health"));
	}

	[Fact]
	public void AnArmedSpawnPointSendsOnePoliceCarThatChasesTheCar ()
	{
		var police = SpawnPolice ().transform;
		Assert.Equal (new Vector3 (20, 1, 20), police.position);
		// From (20, 20) toward the car at the origin, atan2(-20, -20) gives -135°, checked to
		// three decimals.
		Assert.Equal (-135, police.rotation.eulerAngles.y, 3);
		Run ("touch Spawn", "wait 1");
		Assert.True (Vector3.Distance (Car, police.position) < 10);
		Run ("wait 4.1");
		// The touch during the first second added no second car; the one at 5.1 s does.
		Assert.Single (GameObject.FindGameObjectsWithTag ("Police"));
		Run ("touch Spawn", "wait 0.02");
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Police").Length);
		// Moving the car 500 away must clear every police car within a second.
		Player.transform.position = new Vector3 (500, 0, 0);
		Run ("wait 1");
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Police"));
	}

	[Fact]
	public void RamsStunAndTheFourthWrecksThePoliceCar ()
	{
		var ai = SpawnPolice ().GetComponent<pAI> ();
		Run ("touch Police(Clone)", "touch Police(Clone)");
		Assert.Equal (60, ai.health);
		Assert.Equal (5, Player.scores);
		Assert.Equal (0, ai.GetComponent<NavMeshAgent> ().speed);
		Run ("wait 0.6", "touch Police(Clone)", "wait 0.6", "touch Police(Clone)");
		Assert.False (ai.fire.activeSelf);
		Run ("wait 0.6", "touch Police(Clone)");
		Assert.True (ai.fire.activeSelf && ai.fire2.activeSelf);
		Assert.Equal (40, Player.scores);
		Assert.Equal (1, Find<AudioSource> ("sndExp").plays);
		Assert.Equal (1, Player.camExpEffect);
		int hits = Find<AudioSource> ("sndDamage").plays;
		Assert.InRange (hits, 1, 3);
		Assert.Equal (100 - 4 * hits, Player.health);
	}

	[Fact]
	public void WantedStarsFollowThePoliceCount ()
	{
		var star = Find<pStars> ("Stars").star;
		int count = 0;
		// Each pair is a police count and its expected stars: 3 give none and 16 give five. The
		// counts are totals, since count carries over between pairs.
		foreach (var (police, stars) in new[] { (3, 0), (4, 1), (6, 2), (8, 3), (11, 4), (16, 5) })
		{
			for (; count < police; count++)
			{
				Object.Instantiate (Find<pSpawns> ("SpawnBots").goPolice, new Vector3 (), Quaternion.identity);
			}
			Run ("wait 5.1");
			Assert.Equal (stars, star.Count (s => s.activeSelf));
		}
		foreach (var police in GameObject.FindGameObjectsWithTag ("Police").Skip (3))
		{
			Object.Destroy (police);
		}
		Run ("wait 5.1");
		Assert.Equal (0, star.Count (s => s.activeSelf));
	}

	[Fact]
	public void TheTimerShowsMinutesAndSecondsAtFullSpeedOnly ()
	{
		var timer = Find<TimerB> ("TimerB");
		// 64 seconds plus one more read as "1:05", so seconds are padded to two digits.
		timer.s = 64;
		Run ("wait 1.1");
		Assert.Equal ("1:05", Find<Text> ("TimerB").text);
		timer.s = 74;
		Run ("wait 1.1");
		Assert.Equal ("1:15", Find<Text> ("TimerB").text);
		// At a time scale of 0.4 the count stays at 75.
		Run ("click SetTime 0.4", "wait 3");
		Assert.Equal (75, timer.s);
	}

	[Fact]
	public void GameOverSavesTheScoreAndTheBestTime ()
	{
		Player.scores = 30;
		Find<TimerB> ("TimerB").s = 65;
		Player.health = 0;
		Run ("wait 0.1");
		Assert.True (Player.gameover && GameObject.Find ("Fader") != null);
		Assert.Equal (0.4f, Time.timeScale);
		Assert.Single (Engine.objects, o => o.name == "fxexp(Clone)");
		var times = Find<pLoseBT> ("Lose");
		Assert.Equal ("", times.txtBT.text);
		Assert.Equal ("1:05", times.txtYT.text);
		// Saved settings survive a reload, so the score stays 30; a shorter second run leaves the
		// best time at 1:05.
		Run ("click LoadLevel Game");
		Assert.Equal (30, Player.scores);
		Find<TimerB> ("TimerB").s = 10;
		Player.health = 0;
		Run ("wait 0.02");
		times = Find<pLoseBT> ("Lose");
		Assert.Equal ("1:05", times.txtBT.text);
		Assert.Equal ("0:10", times.txtYT.text);
	}

	[Fact]
	public void TheHudShowsScoreAndHealth ()
	{
		Player.scores = 7;
		Player.health = 50;
		Run ("wait 0.02");
		Assert.Equal ("SCORE: 7", Player.txtScore.text);
		Assert.Equal (0.5f, Player.healthBar.localScale.x);
	}

	[Fact]
	public void TheBarrelTheGroundSensorAndTheAnimation ()
	{
		Run ("touch Barrel");
		Assert.False (Find<Rigidbody> ("Barrel").isKinematic);
		Assert.True (Find<pCarInGround> ("Car_Player").inGround);
		// No command sends a trigger exit, so the message goes straight to the car.
		GameObject.Find ("Car_Player").SendMessage ("OnTriggerExit");
		Assert.False (Find<pCarInGround> ("Car_Player").inGround);
		Application.LoadLevel ("Menu");
		Find<TestAnim> ("Logo").value = 3;
		Run ("wait 0.02");
		Assert.Equal (3, Find<Animator> ("Logo").GetInteger ("switch"));
	}
}
