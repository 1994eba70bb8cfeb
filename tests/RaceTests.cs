/*
 * Plays races in the GamePlay scene through the Play helpers: race loads a mode, level and track
 * and sends each rival through checkpoint 0, and ride waits 25 seconds for the finish to be armed,
 * then passes every checkpoint and the finish once per lap. Trigger commands (enter, exit, hit)
 * and waits take the place of driving, so positions change only where a test or the game sets
 * them. PlayerPrefs carry over between race calls within one test.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	[Fact]
	public void raceStartsWithTheRivalsOfTheLevelOnTheChosenTrack ()
	{
		// Player1 is the bike for currentPlayer 1, and level 5 brings four rivals; rival i starts
		// on Spawn/i and the player takes the next one, Spawn/4.
		PlayerPrefs.SetInt ("currentPlayer", 1);
		race (0, 5, 1);
		Assert.True (shown ("Track1"));
		Assert.False (shown ("Track0"));
		GameObject player = find ("Player"), rivals = find ("Enemy");
		Assert.Equal ("Player1", player.name);
		Assert.Equal (4, rivals.transform.childCount);
		Assert.Equal (find ("Track1/Spawn/2").transform.position, find ("Enemy/2").transform.position);
		Assert.Equal (find ("Track1/Spawn/4").transform.position, player.transform.position);
		Assert.Same (player.transform, script<BikeCamera> ().target);
		Assert.Equal ("1/3", text ("Canvas/RaceHud/Lap"));

		// At 2.9 s the countdown shows 1 and no bike can be driven; by 3.1 s Go shows and both the
		// player and the rivals have control.
		run ("wait 2.9");
		Assert.True (shown ("Canvas/ReadyStart/1"));
		Assert.False (player.GetComponent<BikeControl> ().activeControl);
		Assert.False (find ("Enemy/3").GetComponent<BikeControl> ().activeControl);
		run ("wait 0.2");
		Assert.True (shown ("Canvas/ReadyStart/Go"));
		Assert.True (player.GetComponent<BikeControl> ().activeControl);
		Assert.True (find ("Enemy/3").GetComponent<BikeControl> ().activeControl);

		// At 24.9 s after load the clock reads 00:21, since it starts at Go around 3 s; the finish
		// gets its Finish tag between 24.9 s and 25.1 s.
		run ("wait 21.8");
		Assert.Equal ("00:21", text ("Canvas/RaceHud/Time"));
		Assert.Equal ("Untagged", find ("Track1/Finish").tag);
		Assert.False (shown ("Canvas/LevelComplete/Places/Place0"));
		run ("wait 0.2");
		Assert.Equal ("Finish", find ("Track1/Finish").tag);
		// activeSelf is checked because the LevelComplete panel above it is not shown yet.
		Assert.True (find ("Canvas/LevelComplete/Places/Place4").activeSelf);
		noException ();
	}

	[Fact]
	public void wonRacePaysAndSavesProgress ()
	{
		// Level 0 has two laps: after one lap the HUD reads 2/2 and no result panel appears, and
		// ride(1) finishes the second lap.
		race ();
		run ("wait 25");
		for (int i = 0; i < Scenes.checkpoints; i++)
			run ("enter Player Track0/Waypoints/" + i);
		run ("enter Player Track0/Finish", "wait 1");
		Assert.Equal ("2/2", text ("Canvas/RaceHud/Lap"));
		Assert.False (shown ("Canvas/LevelComplete"));
		ride (1);
		Assert.True (shown ("Canvas/LevelComplete"));
		// A win pauses the game, pays 10000 for first place and raises mode1Level from 0 to 1.
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (10000, pref ("playerCash"));
		Assert.Equal ("10000", text ("Canvas/LevelComplete/Cash"));
		Assert.Equal (1, pref ("mode1Level"));
		Assert.Equal (1, pref ("mode1Level0"));
		// The finish comes 51 s after load (25 + 1 + 25 s of waits); minus the 3 s countdown that
		// gives 00:48.
		Assert.Equal ("00:48", text ("Canvas/LevelComplete/Time"));
		Assert.Equal ("You", text ("Canvas/LevelComplete/Places/Place0/Image/Name"));
		Assert.True (shown ("Canvas/LevelComplete/Rewards/Reward0"));
		Assert.False (shown ("Canvas/RatePrompt"));
		noException ();
	}

	[Fact]
	public void lostRaceShowsLevelFail ()
	{
		race ();
		run ("wait 25");
		// Each of the three rivals enters the finish twice, so all of them finish both laps first
		// and the player is left fourth (Place3), with no pay and no progress.
		for (int i = 0; i < 3; i++)
			run ("enter Enemy/" + i + " Track0/Finish", "enter Enemy/" + i + " Track0/Finish");
		ride (2);
		Assert.True (shown ("Canvas/LevelFail"));
		Assert.False (shown ("Canvas/LevelComplete"));
		Assert.Equal ("You", text ("Canvas/LevelFail/Places/Place3/Image/Name"));
		Assert.Equal (0, pref ("playerCash"));
		Assert.Equal (0, pref ("mode1Level"));
	}

	[Fact]
	public void secondAndThirdPlacesPayLess ()
	{
		// Cash adds up over both races: one rival ahead means second place and 7000, two rivals
		// ahead mean third place and 5000.
		for (int rivals = 1; rivals <= 2; rivals++) {
			race ();
			run ("wait 25");
			for (int i = 0; i < rivals; i++)
				run ("enter Enemy/" + i + " Track0/Finish", "enter Enemy/" + i + " Track0/Finish");
			ride (2);
			Assert.True (shown ("Canvas/LevelComplete/Rewards/Reward" + rivals));
		}
		Assert.Equal (7000 + 5000, pref ("playerCash"));
	}

	[Fact]
	public void rivalsFollowCheckpointsBrakeZonesNitroAndTheFinish ()
	{
		race ();
		GameObject rival = find ("Enemy/0");
		var ai = rival.GetComponent<OpponentController> ();
		var bike = rival.GetComponent<BikeControl> ();
		// Entering waypoint 2 points the AI at waypoint 3 and sets the position counter to the
		// next index, 3.
		run ("enter Enemy/0 Track0/Waypoints/2");
		Assert.Equal (3, ai.currWaypointIndex);
		Assert.Equal (3, rival.GetComponent<TriggerDetector> ().position_counter);

		// In the brake zone the bike brakes after 0.5 s and lets go by 2.5 s with accelFwd at 0.1,
		// while check_brake stays set until the rival exits.
		run ("enter Enemy/0 Track0/Brake", "wait 0.5");
		Assert.True (bike.brake);
		Assert.True (ai.check_brake);
		run ("wait 2");
		Assert.False (bike.brake);
		Assert.Equal (0.1f, bike.accelFwd);
		run ("exit Enemy/0 Track0/Brake");
		Assert.False (ai.check_brake);

		run ("enter Enemy/0 Track0/Nitro", "wait 0.1");
		Assert.True (bike.shift);
		run ("exit Enemy/0 Track0/Nitro");
		Assert.False (bike.shift);
		bike.speed = bike.bikeSetting.LimitForwardSpeed + 30;
		run ("wait 0.1");
		Assert.True (bike.accelFwd < 0);

		// About 25.7 s have passed, so the finish is armed: the first entry ends lap one and keeps
		// control, and the second ends the race and takes control away.
		run ("exit Enemy/0 Track0/Waypoints/2", "wait 23", "enter Enemy/0 Track0/Finish");
		Assert.True (bike.activeControl);
		run ("enter Enemy/0 Track0/Finish");
		Assert.False (bike.activeControl);
		Assert.Equal (1, TriggerDetector.lap_counter_check);
	}

	[Fact]
	public void rivalThatPassesNoCheckpointIsPutBack ()
	{
		race ();
		GameObject rival = find ("Enemy/1");
		// The rival is moved off the track after waypoint 3; at 8.9 s it is still there, and at
		// 9.1 s it is back on waypoint 3 with its counter at 3.
		run ("enter Enemy/1 Track0/Waypoints/3", "exit Enemy/1 Track0/Waypoints/3");
		rival.transform.position = new Vector3 (40, 0, 0);
		run ("wait 8.9");
		Assert.Equal (new Vector3 (40, 0, 0), rival.transform.position);
		run ("wait 0.2");
		Assert.Equal (find ("Track0/Waypoints/3").transform.position, rival.transform.position);
		Assert.Equal (3, rival.GetComponent<TriggerDetector> ().position_counter);

		// Reaching a checkpoint every 3.5 s keeps the 9 s reset from firing, so the rival is not
		// moved again.
		for (int i = 4; i < Scenes.checkpoints; i++)
			run ("enter Enemy/1 Track0/Waypoints/" + i, "wait 3.5", "exit Enemy/1 Track0/Waypoints/" + i);
		Assert.Equal (find ("Track0/Waypoints/3").transform.position, rival.transform.position);

		// After a plain reload no rival has passed a checkpoint, so 9.1 s later rival 0 is put on
		// waypoint 0.
		Host.Load ("GamePlay");
		run ("wait 9.1");
		Assert.Equal (find ("Track0/Waypoints/0").transform.position, find ("Enemy/0").transform.position);
		noException ();
	}

	[Fact]
	public void stickIsThrownAtRivalsTenTimes ()
	{
		race ();
		// The press at 7.5 s throws nothing and leaves Throws0; the press 0.6 s later sets attack,
		// and its release throws: Throws1, plus a Stick at StickPosition that is gone a second
		// later.
		run ("wait 7.5", "press LeftShift", "wait 0.1", "release LeftShift", "wait 0.1");
		Assert.True (shown ("Canvas/RaceHud/Throws/Throws0"));
		Assert.False (shown ("Stick"));

		run ("wait 0.5", "press LeftShift", "wait 0.1");
		Assert.True (find ("Player/Rider").GetComponent<Animator> ().GetBool ("attack"));
		run ("release LeftShift", "wait 0.02");
		Assert.False (find ("Player/Rider").GetComponent<Animator> ().GetBool ("attack"));
		Assert.True (shown ("Canvas/RaceHud/Throws/Throws1"));
		Assert.True (shown ("Stick"));
		Assert.Equal (find ("Player/StickPosition").transform.position, find ("Stick").transform.position);
		run ("wait 1");
		Assert.False (shown ("Stick"));

		// Nine more throws make ten, which shows OutOfThrows and pauses the game; a watched video
		// puts the count back to Throws0.
		for (int i = 2; i <= 10; i++)
			run ("UIController.stickEvent false");
		Assert.True (shown ("Canvas/OutOfThrows"));
		Assert.Equal (0, Time.timeScale);
		run ("UIController.btnEvents watchVideo");
		Assert.True (find ("Canvas/RaceHud/Throws/Throws0").activeSelf);
		run ("UIController.btnEvents cross");

		GameObject rival = find ("Enemy/2");
		// A rival hit by the stick crashes; 3.1 s later it rides again from waypoint 2, the last
		// one it entered, with its counter at 2.
		run ("enter Enemy/2 Track0/Waypoints/2", "exit Enemy/2 Track0/Waypoints/2", "hit Enemy/2 Stick");
		rival.transform.position = new Vector3 (40, 0, 0);
		Assert.True (rival.GetComponent<BikeControl> ().crash);
		run ("wait 3.1");
		Assert.False (rival.GetComponent<BikeControl> ().crash);
		Assert.Equal (find ("Track0/Waypoints/2").transform.position, rival.transform.position);
		Assert.Equal (2, rival.GetComponent<TriggerDetector> ().position_counter);
		noException ();
	}

	[Fact]
	public void raceVideoPanelShowsWhenNoVideoIsToBeHad ()
	{
		MoPubAds.videoAvailable = false;
		race ();
		run ("UIController.btnEvents watchVideo");
		Assert.True (shown ("Canvas/NoVideo"));

		MoPubAds.videoAvailable = true;
		race ();
		MoPubAds.videoAvailable = false;
		run ("UIController.btnEvents watchVideo", "UIController.btnEvents watchVideo");
		Assert.True (shown ("Canvas/NoVideo"));
	}

	[Fact]
	public void obstacleCrashStopsCheckpointsForThreeSeconds ()
	{
		// Mode 1 adds obstacles; while the player is crashed, entering waypoint 0 leaves the
		// counter at 0, and 3 s later waypoint 1 counts again and sets it to 2.
		race (1);
		Assert.True (shown ("Track0/Obstacles"));
		var player = find ("Player").GetComponent<DirectionController> ();
		run ("hit Player Track0/Obstacles/1", "enter Player Track0/Waypoints/0");
		Assert.True (find ("Player").GetComponent<BikeControl> ().crash);
		Assert.Equal (0, player.position_counter);
		run ("wait 3", "enter Player Track0/Waypoints/1");
		Assert.False (find ("Player").GetComponent<BikeControl> ().crash);
		Assert.Equal (2, player.position_counter);
		Assert.False (shown ("Canvas/ModeControls"));
		run ("wait 4");
		Assert.True (shown ("Canvas/ModeControls"));
	}

	[Fact]
	public void raceMenuPausesSwapsControlsAndLeaves ()
	{
		race ();
		// Pause stops time and mutes the player and the rivals; resume restores both.
		run ("wait 3.5", "UIController.btnEvents pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (shown ("Canvas/Pause"));
		Assert.True (find ("Player").GetComponent<AudioSource> ().mute);
		Assert.True (find ("Enemy/1").GetComponent<AudioSource> ().mute);
		run ("UIController.btnEvents resume");
		Assert.Equal (1, Time.timeScale);
		Assert.True (shown ("Canvas/RaceHud"));
		Assert.False (find ("Player").GetComponent<AudioSource> ().mute);
		Assert.False (find ("Enemy/1").GetComponent<AudioSource> ().mute);

		run ("UIController.btnEvents tilt");
		Assert.True (shown ("Canvas/RaceHud/TiltControls"));
		Assert.False (shown ("Canvas/RaceHud/ButtonControls"));

		foreach (string[] button in new [] { new [] { "retry", "GamePlay" }, new [] { "home", "MainMenu" } }) {
			race ();
			run ("UIController.btnEvents " + button [0], "wait 0.1");
			Assert.Equal ("Scene: " + button [1], Host.log.FindLast (line => line.StartsWith ("Scene:")));
		}
		race ();
		run ("UIController.btnEvents continue", "wait 0.1");
		Assert.Equal ("LevelSelection", Host.scene);
	}

	[Fact]
	public void rulesOfTheRace ()
	{
		race ();
		GameObject player = find ("Player");
		var direction = player.GetComponent<DirectionController> ();
		// At 1.2 s the player is last of four, and after two checkpoints it leads with 1/4.
		run ("wait 1.2");
		Assert.Equal ("4/4", text ("Canvas/RaceHud/Position"));
		run ("enter Player Track0/Waypoints/0", "enter Player Track0/Waypoints/1", "wait 1.2");
		Assert.Equal ("1/4", text ("Canvas/RaceHud/Position"));

		// Facing backwards (yaw 180) while entering a checkpoint shows WrongWay and leaves the
		// counter at 1, not the 3 that a forward entry gives.
		player.transform.eulerAngles = new Vector3 (0, 180, 0);
		run ("enter Player Track0/Waypoints/2");
		Assert.True (shown ("Canvas/RaceHud/WrongWay"));
		Assert.Equal (1, direction.position_counter);
		player.transform.eulerAngles = new Vector3 (0, 0, 0);
		run ("enter Player Track0/Waypoints/2");
		Assert.False (shown ("Canvas/RaceHud/WrongWay"));
		Assert.Equal (3, direction.position_counter);

		// Once armed, the finish does not count while waypoint 4 is missed; after waypoint 4 is
		// entered, finish_check is set.
		run ("wait 25", "enter Player Track0/Waypoints/3", "enter Player Track0/Finish");
		Assert.False (direction.finish_check);
		run ("enter Player Track0/Waypoints/4", "enter Player Track0/Finish");
		Assert.True (direction.finish_check);
	}

	[Fact]
	public void ratePromptAtProgressTwoUnlessRated ()
	{
		// Progress 2 plus a win on level 2 gives progress 3; the prompt shows only while rated is
		// 0.
		foreach (int rated in new [] { 0, 1 }) {
			PlayerPrefs.SetInt ("rated", rated);
			PlayerPrefs.SetInt ("mode1Level", 2);
			race (0, 2);
			ride (2);
			Assert.Equal (rated == 0, shown ("Canvas/RatePrompt"));
			Assert.Equal (3, pref ("mode1Level"));
		}
	}

	[Fact]
	public void lastLevelOfModeOneCompletesTheGame ()
	{
		// Mode 1, level 9 is the last level: its three laps end on GameComplete and store 1 under
		// mode2Level9.
		race (1, 9);
		ride (3);
		Assert.True (shown ("Canvas/GameComplete"));
		Assert.False (shown ("Canvas/LevelComplete"));
		Assert.Equal (1, pref ("mode2Level9"));
	}

	[Fact]
	public void olderSpawnerPlacesThePlayerAndTheRivals ()
	{
		GameObject prefab = null;
		Host.scenes ["Old"] = () => {
			var root = Scenes.obj ("Old");
			var points = root.AddComponent<PointsManager> ();
			var player = root.AddComponent<PlayerManager> ();
			var rivals = root.AddComponent<OpponentManager> ();
			points.waypoints = new [] { Scenes.obj ("Waypoints") };
			points.playerSpawnPoints = new [] { Scenes.obj ("PlayerSpawn") };
			points.playerSpawnPoints [0].transform.position = new Vector3 (1, 0, 2);
			points.opponentSpawnPoints = new [] { Scenes.obj ("RivalSpawn") };
			for (int i = 0; i < 2; i++)
				Scenes.obj ("Spawn" + i, points.opponentSpawnPoints [0]).transform.position = new Vector3 (i, 0, 5);
			prefab = Scenes.obj ("Bike", null, true, "Player");
			prefab.AddComponent<DirectionController> ();
			prefab.AddComponent<BikeControl> ();
			Host.Prefab (prefab);
			player.player = prefab;
			player.current_player = 2;
			player.bike_camera = Scenes.obj ("Camera");
			player.bike_camera.AddComponent<BikeCamera> ();
			var group = Scenes.obj ("Rivals");
			for (int i = 0; i < 2; i++)
				Scenes.obj ("Rival" + i, group).AddComponent<OpponentController> ();
			Host.Prefab (group);
			rivals.opponent_prefabs = new [] { group };
		};
		Host.Load ("Old");
		GameObject bike = find ("Player");
		// The spawned bike for current_player 2 gets limit 150 and wheelie 15 while the prefab
		// keeps 220; the player and the rivals share the one waypoint container, and Rival1 stands
		// on Spawn1.
		Assert.Equal (new Vector3 (1, 0, 2), bike.transform.position);
		Assert.Equal (150, bike.GetComponent<BikeControl> ().bikeSetting.LimitForwardSpeed);
		Assert.Equal (15, bike.GetComponent<BikeControl> ().bikeSetting.maxWheelie);
		Assert.Equal (220, prefab.GetComponent<BikeControl> ().bikeSetting.LimitForwardSpeed);
		Assert.Same (find ("Waypoints"), bike.GetComponent<DirectionController> ().waypoint_container);
		Assert.Equal (new Vector3 (1, 0, 5), find ("Rivals/Rival1").transform.position);
		Assert.Same (find ("Waypoints"), find ("Rivals/Rival1").GetComponent<OpponentController> ().waypoint_container);
	}

	[Fact]
	public void sceneryTurnsAndScrolls ()
	{
		Host.Load ("MainMenu");
		run ("wait 1");
		Assert.Equal (72, find ("Canvas/MainPanel/PlayButton").transform.eulerAngles.z, 2);
		Host.Load ("VehicleSelection");
		run ("wait 1");
		Assert.Equal (36, find ("TurnTable").transform.eulerAngles.z, 2);

		race (0, 0, 1);
		float start = Time.time;
		run ("wait 2");
		Assert.Equal (Time.time * 0.5f, find ("Track1/Water").GetComponent<Renderer> ().material.GetTextureOffset ("_MainTex").x, 3);
		Transform rear = find ("Player/RearView").transform;
		// The rear view must face away from the player along its own offset.
		Assert.True (Vector3.Dot (rear.forward, rear.localPosition - find ("Player").transform.localPosition) > 0);
	}
}
