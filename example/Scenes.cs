/*
 * Fills Host.scenes with one builder per scene name. When Host.Load runs a builder, it creates the
 * root objects, adds the game's scripts and fills their public fields; Load then calls Awake and
 * Start on the result. The helpers obj, add and row create named objects under a parent, and row
 * numbers them name0, name1 and so on, so an array index also equals the child index. Array sizes
 * match the indexes the scripts use, and objects that a script shows later are created inactive.
 * The bike prefabs are built and then handed to Host.Prefab, so they are not part of the scene
 * roots.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene that the scripts load by name, with the scripts on their objects and their
/// public fields wired the way the scripts index them. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
	public static void register ()
	{
		Host.scenes ["Splash"] = () => obj ("Splash").AddComponent<SplashScreen> ();
		Host.scenes ["MainMenu"] = mainMenu;
		Host.scenes ["VehicleSelection"] = vehicleSelection;
		Host.scenes ["ModeSelection"] = modeSelection;
		Host.scenes ["LevelSelection"] = levelSelection;
		Host.scenes ["TrackSelection"] = trackSelection;
		Host.scenes ["GamePlay"] = gamePlay;
	}

	/// <summary>
	/// Every object in these scenes is made here: named, tagged (Untagged unless a tag is given),
	/// parented, then set active or inactive.
	/// </summary>
	public static GameObject obj (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject (name) { tag = tag };
		if (parent != null)
			go.transform.SetParent (parent.transform);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Creates a child object that holds just one component, and returns that component.
	/// </summary>
	static T add<T> (string name, GameObject parent, bool active = true) where T : Component
	{
		return obj (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// For example, row("Bike", table, 4) makes Bike0 to Bike3 in that order, so array index i is
	/// also child index i.
	/// </summary>
	static GameObject[] row (string name, GameObject parent, int count, bool active = true)
	{
		var all = new GameObject[count];
		for (int i = 0; i < count; i++)
			all [i] = obj (name + i, parent, active);
		return all;
	}

	static T[] row<T> (string name, GameObject parent, int count) where T : Component
	{
		return System.Array.ConvertAll (row (name, parent, count), go => go.AddComponent<T> ());
	}

	static Sprite[] sprites (string name)
	{
		// Two sprites, such as music0 and music1, so both index 0 and index 1 exist.
		return new [] { new Sprite { name = name + 0 }, new Sprite { name = name + 1 } };
	}

	static AudioClip clip (string name)
	{
		return new AudioClip { name = name };
	}

	static void mainMenu ()
	{
		var menu = obj ("MainMenu");
		var c = menu.AddComponent<MainMenuController> ();
		menu.AddComponent<AudioSource> ();
		var ui = obj ("Canvas");
		// The panels are, in order, main, settings and exit. The settings controls below go on
		// panels[1] and the play and unlock controls on panels[0].
		c.panels = new [] { obj ("MainPanel", ui), obj ("SettingsPanel", ui), obj ("ExitPanel", ui) };
		add<PlayButtonAnim> ("PlayButton", c.panels [0]);
		c.remove_ad_btn = obj ("RemoveAds", c.panels [0]);
		c.music_on_off = sprites ("music");
		c.sound_on_off = sprites ("sound");
		c.music_on_off_pressed = sprites ("musicPressed");
		c.sound_on_off_pressed = sprites ("soundPressed");
		c.unlock_all = sprites ("unlockAll");
		c.controllers = sprites ("controls");
		c.controllers_pressed = sprites ("controlsPressed");
		c.music_image = add<Image> ("Music", c.panels [1]);
		// The Button sits on the same object as the Image, so both belong to one control.
		c.music_btn = c.music_image.gameObject.AddComponent<Button> ();
		c.sound_image = add<Image> ("Sound", c.panels [1]);
		c.sound_btn = c.sound_image.gameObject.AddComponent<Button> ();
		c.button_image = add<Image> ("Buttons", c.panels [1]);
		c.tilt_image = add<Image> ("Tilt", c.panels [1]);
		c.unlock_all_btns = add<Image> ("UnlockAll", c.panels [0]);
		c.music_source = add<AudioSource> ("MusicSource", menu);
		c.button_clip = clip ("click");
	}

	static void vehicleSelection ()
	{
		var v = obj ("VehicleSelection").AddComponent<VehicleSelection> ();
		var ui = obj ("Canvas");
		var table = add<TurnTableAnimation> ("TurnTable", null);
		// The turntable is a root object whose turn_table field points back at that same object.
		table.turn_table = table.gameObject;
		// Four bikes, matching the four locks, four prices and four select buttons below.
		v.bikes = row ("Bike", table.gameObject, 4);
		v.bike_properties = row ("Bar", ui, 3);
		foreach (GameObject bar in v.bike_properties)
			bar.AddComponent<Image> ();
		v.lock_bikes = row ("Lock", ui, 4);
		v.texts = new [] { add<Text> ("Cash", ui), add<Text> ("Price", ui) };
		// Buy starts hidden; Play starts shown.
		v.btns = new [] { obj ("Play", ui), obj ("Buy", ui, false) };
		v.bike_prices = new [] { 0, 5000, 15000, 30000 };
		v.bike_selection_btns = row<Button> ("Select", ui, 4);
		v.unlock_all_bikes_btn = obj ("UnlockAll", ui);
		sources (v.gameObject, out v.music_source, out v.sound_source, out v.button);
	}

	/// <summary>
	/// Each selection scene gets its own music and sound sources, plus a click clip, under its root
	/// object.
	/// </summary>
	static void sources (GameObject parent, out AudioSource music, out AudioSource sound, out AudioClip click)
	{
		music = add<AudioSource> ("MusicSource", parent);
		sound = add<AudioSource> ("SoundSource", parent);
		click = clip ("click");
	}

	static void modeSelection ()
	{
		var m = obj ("ModeSelection").AddComponent<ModeSelection> ();
		var ui = obj ("Canvas");
		m.panels = new [] { obj ("Modes", ui), obj ("LockedInfo", ui, false) };
		m.mode_buttons = row<Button> ("Mode", m.panels [0], 3);
		// The lock and buy markers exist only on the third mode button.
		m.lock_image = obj ("Lock", m.mode_buttons [2].gameObject);
		m.buy_image = obj ("Buy", m.mode_buttons [2].gameObject);
		m.day_text = add<Text> ("Days", m.panels [0]);
		m.time_text = add<Text> ("Time", m.panels [0]);
		sources (m.gameObject, out m.music_source, out m.sound_source, out m.button);
	}

	static void levelSelection ()
	{
		var l = obj ("LevelSelection").AddComponent<LevelSelection> ();
		var ui = obj ("Canvas");
		l.panels = new [] { obj ("Levels", ui), obj ("LockedInfo", ui, false) };
		l.content = add<RectTransform> ("Content", l.panels [0]).gameObject;
		// Ten levels. Each has a Locked marker, a hidden Next marker and a Medals object with
		// three hidden Medal children, and rewards[i] is level i's Medals object.
		l.levels = row ("Level", l.content, 10);
		l.rewards = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			l.levels [i].AddComponent<Button> ();
			obj ("Locked", l.levels [i]);
			obj ("Next", l.levels [i], false);
			l.rewards [i] = obj ("Medals", l.levels [i]);
			row ("Medal", l.rewards [i], 3, false);
		}
		sources (l.gameObject, out l.music_source, out l.sound_source, out l.button);
		// The rewarded-video script shares the LevelSelection object, and its notice starts
		// hidden.
		l.gameObject.AddComponent<LevelRewardedVideo> ().video_not_available = obj ("VideoNotAvailable", ui, false);
	}

	static void trackSelection ()
	{
		var t = obj ("TrackSelection").AddComponent<TrackSelection> ();
		t.mode_buttons = row<Button> ("Track", obj ("Canvas"), 3);
		sources (t.gameObject, out t.music_source, out t.sound_source, out t.button);
	}

	/// <summary>
	/// spawns also sets the number of result rows. Five is the player plus the largest opponent
	/// group, which has four bikes.
	/// </summary>
	public const int checkpoints = 6, spawns = 5;

	static void gamePlay ()
	{
		var root = obj ("GamePlay");
		var spawner = root.AddComponent<PlayersSpawnManager> ();
		var tracks = root.AddComponent<TrackManager> ();
		var levels = root.AddComponent<LevelManager> ();
		var hud = root.AddComponent<UIManager> ();
		root.AddComponent<TimeManager> ();
		var mode = root.AddComponent<ModeManager> ();
		var race = root.AddComponent<RaceManager> ();
		var control = root.AddComponent<UIController> ();
		// Host.Frame starts and updates only enabled scripts, so these two do nothing until
		// something enables them.
		race.enabled = control.enabled = false;
		var music = add<AudioSource> ("MusicSource", root);
		var lap = add<LapManager> ("LapManager", root);
		lap.gameObject.AddComponent<AudioSource> ();
		// One music source is shared by LapManager and UIController.
		lap.music_source = control.music_source = music;
		lap.level_complete_clip = clip ("levelComplete");
		lap.level_fail_clip = clip ("levelFail");
		lap.green_image = new Sprite { name = "green" };
		lap.red_image = new Sprite { name = "red" };
		lap.position_manager = add<PositionManager> ("PositionManager", root).gameObject;

		// Each of these arrays has one slot per track, filled by track(t, ...).
		tracks.tracks = new GameObject[3];
		tracks.waypoints = new GameObject[3];
		tracks.spawnpoints = new GameObject[3];
		tracks.finish_points = new GameObject[3];
		spawner.obstacles = new GameObject[3];
		for (int t = 0; t < 3; t++)
			track (t, tracks, spawner);

		// Levels 0 to 4 use opponent group 0 (three bikes) and 2 laps, while levels 5 to 9 use
		// group 1 (four bikes) and 3 laps. For example, level 7 gets four opponents and 3 laps.
		levels.levels = new Levels[10];
		for (int i = 0; i < 10; i++)
			levels.levels [i] = new Levels { opponent = i < 5 ? 0 : 1, laps = i < 5 ? 2 : 3 };
		spawner.opponent_prefabs = new [] { opponents (3), opponents (4) };
		spawner.player_prefabs = new GameObject[4];
		// Four player prefabs, one for each bike on VehicleSelection.
		for (int i = 0; i < 4; i++)
			spawner.player_prefabs [i] = player (i);
		spawner.bike_camera = add<BikeCamera> ("BikeCamera", null).gameObject;
		// The stick starts hidden, with tag "stick", a Rigidbody and a Collider.
		control.stick = obj ("Stick", null, false, "stick");
		control.stick.AddComponent<Rigidbody> ();
		control.stick.AddComponent<Collider> ();

		var ui = obj ("Canvas");
		// Seven panels. Index 0 is the race HUD filled below, and index 2 holds the settings
		// controls.
		control.panels = new [] { obj ("RaceHud", ui), obj ("RaceMenu", ui), obj ("Settings", ui), obj ("RatePrompt", ui),
			obj ("Pause", ui), obj ("OutOfThrows", ui), obj ("NoVideo", ui) };
		GameObject panel = control.panels [0];
		hud.position_text = add<Text> ("Position", panel);
		hud.lap_text = add<Text> ("Lap", panel);
		hud.time_text = add<Text> ("Time", panel);
		hud.wrong_direction = obj ("WrongWay", panel, false);
		hud.buttons_control = obj ("ButtonControls", panel);
		hud.tilt_control = obj ("TiltControls", panel, false);
		control.stick_image = obj ("Throws", panel);
		// Eleven children named Throws0 to Throws10 sit under the throws image.
		row ("Throws", control.stick_image, 11);
		hud.LevelComplete = obj ("LevelComplete", ui, false);
		hud.cash_text = add<Text> ("Cash", hud.LevelComplete);
		hud.complete_level_text = add<Text> ("Time", hud.LevelComplete);
		hud.complete_positions = places ("Places", hud.LevelComplete);
		hud.game_complete_reward = obj ("Rewards", hud.LevelComplete);
		row ("Reward", hud.game_complete_reward, 3, false);
		hud.LevelFail = obj ("LevelFail", ui, false);
		hud.fail_cash_text = add<Text> ("Cash", hud.LevelFail);
		hud.fail_level_text = add<Text> ("Time", hud.LevelFail);
		hud.fail_positions = places ("Places", hud.LevelFail);
		hud.GameCompletePanel = obj ("GameComplete", ui, false);
		race.ready_start = obj ("ReadyStart", ui);
		// The countdown objects are created hidden, in the order 3, 2, 1, Go, None.
		foreach (string count in new [] { "3", "2", "1", "Go", "None" })
			obj (count, race.ready_start, false);
		mode.mode_controls = obj ("ModeControls", ui, false);

		panel = control.panels [2];
		control.music_on_off = sprites ("music");
		control.music_on_off_pressed = sprites ("musicPressed");
		control.sound_on_off = sprites ("sound");
		control.sound_on_off_pressed = sprites ("soundPressed");
		control.controllers = sprites ("controls");
		control.controllers_pressed = sprites ("controlsPressed");
		control.music_image = add<Image> ("Music", panel);
		control.music_btn = control.music_image.gameObject.AddComponent<Button> ();
		control.sound_image = add<Image> ("Sound", panel);
		control.sound_btn = control.sound_image.gameObject.AddComponent<Button> ();
		control.button_image = add<Image> ("Buttons", panel);
		control.tilt_image = add<Image> ("Tilt", panel);
		control.sound_source = add<AudioSource> ("SoundSource", root);
		control.btnSound = clip ("click");
	}

	// Track t, hidden until chosen: checkpoints in race order along z, spawn points behind the line.
	static void track (int t, TrackManager tracks, PlayersSpawnManager spawner)
	{
		// Each track root starts hidden.
		var track = obj ("Track" + t, null, false);
		tracks.tracks [t] = track;
		tracks.waypoints [t] = obj ("Waypoints", track);
		for (int i = 0; i < checkpoints; i++) {
			var point = obj (i.ToString (), tracks.waypoints [t], true, "checkpoints");
			// Checkpoints i = 0 to 5 sit at z = 50, 100 and on up to 300, tagged "checkpoints" and
			// named by index, so find can reach "Track0/Waypoints/3".
			point.transform.position = new Vector3 (0, 0, 50 * (i + 1));
			point.AddComponent<Collider> ();
			point.AddComponent<MyGizmos> ().size = 2;
		}
		tracks.spawnpoints [t] = obj ("Spawn", track);
		for (int i = 0; i < spawns; i++)
			add<SpawningGizmos> (i.ToString (), tracks.spawnpoints [t]).transform.position = new Vector3 (3 * (i % 2), 0, -5 * i);
		tracks.finish_points [t] = obj ("Finish", track);
		tracks.finish_points [t].AddComponent<Collider> ();
		// The obstacle group starts hidden. Its three hurdles are tagged "obstacles", and only the
		// first has a HurdleDetector.
		spawner.obstacles [t] = obj ("Obstacles", track, false);
		for (int i = 0; i < 3; i++) {
			var hurdle = obj (i.ToString (), spawner.obstacles [t], true, "obstacles");
			hurdle.AddComponent<AudioSource> ();
			hurdle.AddComponent<Collider> ();
			if (i == 0)
				hurdle.AddComponent<HurdleDetector> ();
		}
		obj ("Brake", track, true, "brake").AddComponent<Collider> ();
		obj ("Nitro", track, true, "Nitro").AddComponent<Collider> ();
		// Only track 1 has water.
		if (t == 1) {
			var water = obj ("Water", track);
			water.AddComponent<Renderer> ();
			water.AddComponent<WaterAnimation> ();
		}
	}

	// One hidden row per bike; each row's child 0 is an Image whose child 0 is a Text.
	static GameObject places (string name, GameObject parent)
	{
		var places = obj (name, parent);
		// Five hidden rows, Place0 to Place4, each with the chain Place → Image → Name (Text).
		foreach (GameObject place in row ("Place", places, spawns, false))
			add<Text> ("Name", add<Image> ("Image", place).gameObject);
		return places;
	}

	static GameObject opponents (int count)
	{
		// The group root is tagged "Enemy", and each bike under it, Bike0, Bike1 and so on, gets
		// the AI scripts and a rider.
		var group = obj ("Opponents" + count, null, true, "Enemy");
		foreach (GameObject bike in row ("Bike", group, count)) {
			bike.AddComponent<OpponentController> ();
			bike.AddComponent<BikeControl> ();
			bike.AddComponent<TriggerDetector> ();
			bike.AddComponent<CheckPointController> ();
			bike.AddComponent<AudioSource> ();
			rider (bike);
		}
		// Host.Load awakens only the objects still in roots after the builder runs, so this group
		// gets no Awake or Start.
		Host.Prefab (group);
		return group;
	}

	static GameObject rider (GameObject bike)
	{
		// BikeAnimation on the rider looks up BikeControl in its parent, so the rider has to stay
		// a child of the bike.
		var rider = obj ("Rider", bike);
		rider.AddComponent<BikeAnimation> ();
		rider.AddComponent<Animator> ();
		return rider;
	}

	static GameObject player (int index)
	{
		var bike = obj ("Player" + index, null, true, "Player");
		bike.AddComponent<DirectionController> ();
		bike.AddComponent<BikeControl> ();
		bike.AddComponent<CheckPointController> ();
		bike.AddComponent<AudioSource> ();
		// The chain is bike → Rider → StickHolder (StickBehavior) → Stick, a kinematic Rigidbody.
		var holder = add<StickBehavior> ("StickHolder", rider (bike));
		add<Rigidbody> ("Stick", holder.gameObject).isKinematic = true;
		// The stick position goes at (0,1,1) and the rear view at (0,2,-3), with the rear view
		// aimed at this bike.
		add<StickPosition> ("StickPosition", bike).transform.position = new Vector3 (0, 1, 1);
		var rear = add<RearLookAt> ("RearView", bike);
		rear.transform.position = new Vector3 (0, 2, -3);
		rear.target = bike.transform;
		Host.Prefab (bike);
		return bike;
	}
}
