/*
 * Before the won-race screen transitions in, it shows the banner and writes the race time and the
 * first player's best lap from the WaypointMaster-tagged RaceData.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceWonScreen : BaseScreen
{
	
	[SerializeField]
	private Text _raceTimeText,
	_bestLapTimeText;



	protected override void BeginTransitionIn ()
	{
		AdvertManager.Instance.ShowAdmobBanner ();
		var raceData = GameObject.FindGameObjectWithTag("WaypointMaster").GetComponent<RaceData>();
		var playerData = raceData.players[0].pData;
		_raceTimeText.text = MathExt.formatTime(raceData.raceTime);
		_bestLapTimeText.text = MathExt.formatTime(playerData.bestLap);
		base.BeginTransitionIn ();
	}
}
