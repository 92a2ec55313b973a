/*
 * Drives the game through Program.Press as a player would and checks shown screens, labels, prefs,
 * camera and billboard vectors and the ad lines written to standard output. Engine state is
 * static, so each test's constructor captures output, points prefs at a new temporary file and
 * clears kept objects and the music flag before Program.Start rebuilds the menu.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	readonly StringWriter output = new();

	public GameTests()
	{
		Console.SetOut(output);
		// A fresh file name means no saved prefs, so "max" starts at its default.
		Engine.PrefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		// Otherwise objects an earlier test kept with DontDestroyOnLoad would survive the next
		// LoadLevel.
		Engine.Kept.Clear();
		Globals.musicEnabled = true;
		Program.Start();
	}

	/// <summary>
	/// Clearing after reading lets each assertion see only the lines written since the last call.
	/// </summary>
	string Said()
	{
		var said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	static void Press(string line) => Program.Press(line);

	static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

	static bool Shown(string name) => Find(name).activeSelf;

	/// <summary>
	/// Searches inactive children too, so labels of hidden screens can be read.
	/// </summary>
	static string Label(string screen, string name) =>
		Find(screen).transform.GetComponentsInChildren<Text>(true).First(t => t.name == name).text;

	static Transform Camera => Find("In Game Camera").transform;

	/// <summary>
	/// Works from the menu scene only, since it presses MenuManager.
	/// </summary>
	static void Load(int level)
	{
		Globals.level = level;
		Press("MenuManager ShowLoadingScreen");
	}

	static RaceData Race()
	{
		Load(1);
		Press("InGameManager StartRace");
		return Find("Race").GetComponent<RaceData>();
	}

	[Fact]
	public void MenuStartShowsAdAndFirstScreenAndKeepsOneSong()
	{
		Assert.Contains("AdMob: interstitial shown", Said());
		Assert.True(Shown("StartScreen"));
		Assert.False(Shown("VehicleSelectScreen"));
		var song = GameObject.Find("Song(Clone)");
		Load(0);
		// Reloading the menu leaves the one song copy in place and adds no other.
		Assert.Same(song, Engine.Objects.Single(g => g.name == "Song(Clone)"));
	}

	[Fact]
	public void LevelSelectOpensLevelsUpToMax()
	{
		// With max 2, Level2 opens and Level3 stays locked.
		PlayerPrefs.SetInt("max", 2);
		Press("LevelSelectScreen Show");
		Assert.Contains("AdMob: banner shown", Said());
		Assert.True(Find("Level2").GetComponent<Button>().interactable);
		Assert.False(Find("Level3").GetComponent<Button>().interactable);
		Press("LevelSelectScreen Hide");
		Assert.Contains("AdMob: banner destroyed", Said());
		Press("Level2");
		Assert.Equal(2, Application.loadedLevel);
	}

	static string Vehicle() => Find("Vehicle").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf).name;

	[Fact]
	public void VehicleSelectWrapsUnlocksAndRemembers()
	{
		Press("VehicleSelectScreen Show");
		Assert.Equal("Buggy", Vehicle());
		Assert.False(Shown("UnlockButton"));
		// Going back from the first vehicle wraps to the last, a locked one.
		Press("VehicleSelectScreen SelectPreviousVehicle");
		Assert.Equal("Racer", Vehicle());
		Assert.True(Shown("UnlockButton"));
		Press("UnlockButton");
		Assert.False(Shown("UnlockButton"));
		// From Racer, the last, two steps forward wrap to the first and then reach Truck.
		Press("VehicleSelectScreen SelectNextvehicle");
		Press("VehicleSelectScreen SelectNextvehicle");
		Assert.Equal("Truck", Vehicle());
		Press("VehicleSelectScreen Hide");
		Engine.PrefsPath = Engine.PrefsPath; // reads the saved prefs anew
		// A rebuilt menu must restore the chosen vehicle from the saved prefs.
		Program.Start();
		Press("VehicleSelectScreen Show");
		Assert.Equal("Truck", Vehicle());
	}

	[Fact]
	public void LoadingOpensLevelOrFrontMenuAndResetsValues()
	{
		Globals.paused = true;
		Load(2);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Globals.paused);
		// With this flag the loading screen opens level 0 instead of Globals.level.
		Globals.loadingFrontScreen = true;
		Press("LoadingScreen Show");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void RaceStartsAfterReadyScreenAndCameraLeavesIntro()
	{
		Load(1);
		Assert.True(Shown("ReadyScreen"));
		Assert.True(Globals.introCameraView);
		Assert.Equal(new Vector3(0, 20, -30), Camera.position);
		Press("InGameManager StartRace");
		Assert.True(Shown("InGameScreen"));
		Assert.False(Globals.introCameraView);
		// The player at (0, 0, 40) plus the first view (0, 3, -6).
		Assert.Equal(new Vector3(0, 3, 34), Camera.position);
	}

	[Fact]
	public void RaceWonShowsTimesAndUnlocksNextLevel()
	{
		Race();
		// First place wins: 95.5 s shows as 1:35.50, 31.2 s as 0:31.20, and max goes from level 1
		// to 2.
		Press("Race Finish 1 95.5 31.2");
		Assert.False(Shown("InGameScreen"));
		Assert.Equal("1:35.50", Label("RaceWonScreen", "Time"));
		Assert.Equal("0:31.20", Label("RaceWonScreen", "BestLap"));
		Assert.Equal(2, PlayerPrefs.GetInt("max"));
		Press("InGameManager MainMenu");
		Assert.Contains("AdMob: banner destroyed", Said());
	}

	[Theory]
	[InlineData(2, "nd")]
	[InlineData(3, "rd")]
	[InlineData(4, "th")]
	public void RaceLostShowsPositionAndSuffix(int position, string suffix)
	{
		Race();
		Press($"Race Finish {position} 100 40");
		Assert.Equal(position + "", Label("RaceLostScreen", "Position"));
		Assert.Equal(suffix, Label("RaceLostScreen", "Suffix"));
		// A loss saves nothing, so max keeps its default 1.
		Assert.Equal(1, PlayerPrefs.GetInt("max", 1));
	}

	[Theory]
	[InlineData(1, "RaceWonScreen")]
	[InlineData(2, "RaceLostScreen")]
	public void TimeTrialLeavesPositionAloneAndFinishesTransitionIn(int position, string screen)
	{
		Race().raceType = RaceData.RaceType.TimeTrial;
		var finished = false;
		Find(screen).GetComponent<BaseScreen>().OnFinishTransitionIn.AddListener(() => finished = true);
		Press($"Race Finish {position} 100 40");
		Assert.True(finished);
		// In a time trial the position label stays unset even when the race is lost.
		Assert.Null(Label("RaceLostScreen", "Position"));
	}

	[Fact]
	public void RestartFromPauseNextTrackAndMainMenuLoad()
	{
		Race();
		Press("InGameManager TogglePause");
		var manager = Find("InGameManager");
		Said();
		Press("InGameManager RestartRace");
		Assert.Contains("AdMob: interstitial shown", Said());
		// Restarting reloads the level, so a new manager object is built.
		Assert.NotSame(manager, Find("InGameManager"));
		Press("InGameManager NextTrack");
		Assert.Equal(2, Application.loadedLevel);
		Press("InGameManager TogglePause");
		Press("InGameManager MainMenu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Globals.paused);
	}

	[Fact]
	public void PauseShowsPanelAndRespawnMovesPlayerBack()
	{
		Race();
		Press("InGameManager TogglePause");
		Assert.True(Shown("PausePanel"));
		Press("InGameManager TogglePause");
		Assert.False(Shown("PausePanel"));
		Press("InGameManager Respawn");
		// respawnPoint is never set, so the player goes to the zero vector.
		Assert.Equal(Vector3.zero, Find("Player").transform.position);
	}

	[Fact]
	public void CameraViewSwitchesAndWraps()
	{
		Race();
		Press("InGameManager SwitchCameraView");
		// Second view: (0, 0, 40) + (0, 1, 1); the next switch wraps to the first.
		Assert.Equal(new Vector3(0, 1, 41), Camera.position);
		Press("InGameManager SwitchCameraView");
		Assert.Equal(new Vector3(0, 3, 34), Camera.position);
	}

	[Fact]
	public void MusicToggleSetsVolumeAndText()
	{
		Race();
		Press("InGameManager ToggleMusic");
		Assert.Equal(0, GameObject.Find("Song(Clone)").audio.volume);
		Assert.Equal("Off", Label("InGameScreen", "Music"));
		Press("InGameManager ToggleMusic");
		Assert.Equal(0.5f, GameObject.Find("Song(Clone)").audio.volume);
	}

	[Fact]
	public void AdsFallBackToChartboostAndShowBanner()
	{
		Said();
		Press("AdvertManager ShowAdmobInterstitial");
		// The menu's start used the loaded AdMob interstitial, so this call falls back to
		// Chartboost and loads another, which the next call shows.
		Assert.Equal("Chartboost: interstitial shown\nAdMob: interstitial loaded\n", Said());
		Press("AdvertManager ShowAdmobInterstitial");
		Press("AdvertManager ShowAdmobBanner");
		Press("AdvertManager HideAdmobBanner");
		Assert.Equal("AdMob: interstitial shown\nAdMob: banner shown\nAdMob: banner destroyed\n", Said());
	}

	[Fact]
	public void BillboardFacesCameraOnlyWhenInFront()
	{
		Load(1);
		var billboard = Find("Billboard").transform;
		// The flat direction from the billboard at (6, 2, 50) to the camera at x 0, z -30.
		Assert.Equal(new Vector3(-6, 0, -80).normalized, billboard.forward);
		// Facing -z, the camera has the billboard behind it, so the next frames must leave the set
		// forward alone.
		Camera.forward = new Vector3(0, 0, -1);
		billboard.forward = new Vector3(1, 0, 0);
		Program.Frames();
		Assert.Equal(new Vector3(1, 0, 0), billboard.forward);
	}
}
