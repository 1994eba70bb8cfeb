/*
 * Plays the menu scenes through text commands (a script method with an argument, or a wait in
 * seconds) and checks the outcome through the Play helpers: an object's visibility by scene path,
 * Text contents, saved PlayerPrefs integers, Host.scene and Host.url. Each test starts from a
 * reset host, so it sees only the preferences it sets itself, and scene changes are checked only
 * after a short wait.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void splashShowsTheMainMenuAfterTwoSeconds ()
	{
		Host.Load ("Splash");
		// The switch comes at the two-second mark: 1.9 s keeps the splash, and the next 0.1 s
		// reaches 2.0 and loads MainMenu.
		run ("wait 1.9");
		Assert.Equal ("Splash", Host.scene);
		run ("wait 0.1");
		Assert.Equal ("MainMenu", Host.scene);
	}

	[Fact]
	public void mainMenuPanelsSettingsAndLinks ()
	{
		Host.Load ("MainMenu");
		var menu = script<MainMenuController> ();
		run ("MainMenuController.btnEvents settings");
		Assert.True (shown ("Canvas/SettingsPanel"));
		Assert.False (shown ("Canvas/MainPanel"));
		run ("MainMenuController.btnEvents exit");
		Assert.True (shown ("Canvas/ExitPanel"));
		run ("MainMenuController.btnEvents cross");
		Assert.True (shown ("Canvas/MainPanel"));

		// Each toggle starts unset (0) and one press stores 1; index 1 of each sprite array is the
		// look for that stored 1.
		run ("MainMenuController.btnEvents music", "MainMenuController.btnEvents sound", "MainMenuController.btnEvents tilt");
		Assert.Equal (1, pref ("music"));
		Assert.Same (menu.music_on_off [1], menu.music_image.sprite);
		Assert.Same (menu.music_on_off_pressed [1], menu.music_btn.spriteState.pressedSprite);
		Assert.True (menu.music_source.mute);
		Assert.Equal (1, pref ("sound"));
		Assert.Same (menu.sound_on_off [1], menu.sound_image.sprite);
		Assert.True (menu.GetComponent<AudioSource> ().mute);
		Assert.Equal (1, pref ("controls"));
		Assert.Same (menu.controllers_pressed [1], menu.tilt_image.sprite);
		Assert.Same (menu.controllers [0], menu.button_image.sprite);
		// A second music press must undo the mute, so the toggles flip back and forth.
		run ("MainMenuController.btnEvents music");
		Assert.False (menu.music_source.mute);

		run ("MainMenuController.btnEvents rateUs");
		Assert.Equal ("market://details?id=" + Application.identifier, Host.url);
		Assert.Equal (1, pref ("rated"));
		run ("MainMenuController.btnEvents moreApps");
		Assert.Equal ("market://search?q=pub:" + Application.companyName, Host.url);
		run ("MainMenuController.btnEvents play", "wait 0.1");
		Assert.Equal ("VehicleSelection", Host.scene);
	}

	[Fact]
	public void garageShowsBuysAndPicksABike ()
	{
		PlayerPrefs.SetInt ("playerCash", 20000);
		Host.Load ("VehicleSelection");
		run ("VehicleSelection.bikeSelectionEvents 2");
		Assert.True (shown ("TurnTable/Bike2"));
		Assert.False (shown ("TurnTable/Bike0"));
		Assert.Equal ("15000", text ("Canvas/Price"));
		Assert.True (shown ("Canvas/Buy"));
		Assert.Equal (0.6f, find ("Canvas/Bar0").GetComponent<Image> ().fillAmount, 3);
		Assert.Equal (0.66f, find ("Canvas/Bar2").GetComponent<Image> ().fillAmount, 3);

		// Cash 20000 against bike 2's price of 15000 leaves 5000, both saved and shown, and the
		// purchase stores unlockBike2 = 1.
		run ("VehicleSelection.btnEvent buy");
		Assert.Equal (5000, pref ("playerCash"));
		Assert.Equal ("5000", text ("Canvas/Cash"));
		Assert.Equal (1, pref ("unlockBike2"));
		Assert.False (shown ("Canvas/Lock2"));
		Assert.False (shown ("Canvas/Buy"));

		run ("VehicleSelection.btnEvent play", "wait 0.1");
		Assert.Equal (2, pref ("currentPlayer"));
		Assert.Equal ("ModeSelection", Host.scene);
	}

	[Fact]
	public void garageDoesNotSellForCashEqualToThePrice ()
	{
		// Cash exactly equal to bike 1's price of 5000 buys nothing: cash, unlock key and lock all
		// stay as they were.
		PlayerPrefs.SetInt ("playerCash", 5000);
		Host.Load ("VehicleSelection");
		run ("VehicleSelection.bikeSelectionEvents 1", "VehicleSelection.btnEvent buy");
		Assert.Equal (5000, pref ("playerCash"));
		Assert.Equal (0, pref ("unlockBike1"));
		Assert.True (shown ("Canvas/Lock1"));
	}

	[Fact]
	public void modeSelectionKeepsModeTwoLockedForThreeDays ()
	{
		Host.Load ("ModeSelection");
		// Mode 2 shows 3 days left; pressing it only opens LockedInfo, and select afterwards still
		// saves mode 0.
		run ("wait 0.1");
		Assert.Equal ("3", text ("Canvas/Modes/Days"));
		run ("ModeSelection.btnEvents 2");
		Assert.True (shown ("Canvas/LockedInfo"));
		run ("ModeSelection.btnEvents ok", "ModeSelection.btnEvents select", "wait 0.1");
		Assert.Equal (0, pref ("currentMode"));
		Assert.Equal ("LevelSelection", Host.scene);

		Host.Load ("ModeSelection");
		run ("ModeSelection.btnEvents 1", "ModeSelection.btnEvents select", "wait 0.1");
		Assert.Equal (1, pref ("currentMode"));
		Assert.Equal ("LevelSelection", Host.scene);
	}

	[Fact]
	public void levelSelectionShowsProgressAndMedals ()
	{
		// mode1Level = 3 unlocks levels 0 to 3 and marks 4 as Next; level 0's value 1 shows
		// Medal0, level 2's value 3 shows Medal2, and unset level 1 shows none.
		PlayerPrefs.SetInt ("mode1Level", 3);
		PlayerPrefs.SetInt ("mode1Level0", 1);
		PlayerPrefs.SetInt ("mode1Level2", 3);
		Host.Load ("LevelSelection");
		string levels = "Canvas/Levels/Content/Level";
		Assert.False (shown (levels + "3/Locked"));
		Assert.True (shown (levels + "4/Next"));
		Assert.False (shown (levels + "4/Locked"));
		Assert.True (shown (levels + "5/Locked"));
		Assert.True (shown (levels + "0/Medals/Medal0"));
		Assert.True (shown (levels + "2/Medals/Medal2"));
		Assert.False (shown (levels + "1/Medals/Medal0"));

		run ("LevelSelection.levelLocked");
		Assert.True (shown ("Canvas/LockedInfo"));
		run ("LevelSelection.btnEvent ok", "LevelSelection.selectedLevel 2", "LevelSelection.btnEvent select", "wait 0.1");
		Assert.Equal (2, pref ("currentLevel"));
		Assert.Equal ("TrackSelection", Host.scene);
	}

	[Fact]
	public void levelVideoSkipsALevelWhenOneIsToBeHad ()
	{
		// currentMode 1 uses the key mode2Level, the stored mode plus one.
		PlayerPrefs.SetInt ("currentMode", 1);
		PlayerPrefs.SetInt ("mode2Level", 2);
		Host.Load ("LevelSelection");
		// The reward raises progress from 2 to 3 and reloads the scene, so the scene line is
		// logged twice: once for this load, once for the reload.
		run ("LevelRewardedVideo.showVideo", "wait 0.1");
		Assert.Equal (3, pref ("mode2Level"));
		Assert.Equal (2, Host.log.FindAll (line => line == "Scene: LevelSelection").Count);

		MoPubAds.videoAvailable = false;
		Host.Load ("LevelSelection");
		run ("LevelRewardedVideo.showVideo");
		Assert.True (shown ("Canvas/VideoNotAvailable"));
		Assert.Equal (3, pref ("mode2Level"));
	}

	[Fact]
	public void trackSelectionSavesTheTrackAndStartsTheRace ()
	{
		Host.Load ("TrackSelection");
		run ("TrackSelection.btnEvents 2", "TrackSelection.btnEvents select", "wait 0.1");
		Assert.Equal (2, pref ("selectedTrack"));
		Assert.Equal ("GamePlay", Host.scene);
		Assert.True (shown ("Track2"));
	}

	[Fact]
	public void playerPrefDeleteWipesSavedData ()
	{
		// Registers a one-object scene on the spot; loading it runs PlayerPrefDelete.
		Host.scenes ["Wipe"] = () => Scenes.obj ("Wipe").AddComponent<PlayerPrefDelete> ();
		PlayerPrefs.SetInt ("playerCash", 10);
		Host.Load ("Wipe");
		Assert.False (PlayerPrefs.HasKey ("playerCash"));
	}
}
