/*
 * Each frame, a raised pause flag is cleared and toggles Globals.paused and the pause panel; once
 * the player finishes, a place other than first fires RaceLost, and first fires RaceWon after
 * saving an unlock. Update relies on the RaceData that Start finds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameScreen : BaseScreen
{
	public event Action RaceWon, RaceLost;

	[SerializeField]
	private Text _musicText;

	[SerializeField]
	private GameObject _pausePanel;

	private RaceData _raceData;

	private void Start()
	{
		_raceData = GameObject.FindGameObjectWithTag("WaypointMaster").GetComponent<RaceData>();
		UpdateMusicText();
	}

	private void Update()
	{
		if (UniversalInput.PauseKey)
		{
			UniversalInput.PauseKey = false;
			Globals.paused = !Globals.paused;
			_pausePanel.SetActive(Globals.paused);
		}
		if (!_raceData.players[0].pData.finished) return;
		if (_raceData.positions[0] != 1)
		{
			RaceLost();
			return;
		}
		// Winning a race is what unlocks the level after it.
		if (PlayerPrefs.GetInt("max", 1) < Application.loadedLevel + 1)
		{
			PlayerPrefs.SetInt("max", Application.loadedLevel + 1);
			PlayerPrefs.Save();
		}
		RaceWon();
	}

	public void UpdateMusicText()
	{
		_musicText.text = Globals.musicEnabled ? "On" : "Off";
	}
}
