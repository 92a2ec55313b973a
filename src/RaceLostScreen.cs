/*
 * Before the lost-race screen transitions in, it shows the banner and fills its texts from the
 * RaceData on the object tagged WaypointMaster. These are the race time, the first player's best
 * lap and, except in time trials, the position with a suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceLostScreen : BaseScreen
{
	
	[SerializeField]
	private Text _raceTimeText,
	_bestLapTimeText,
	_positionText,
	_positionSuffixText;			

	protected override void BeginTransitionIn ()
	{
		AdvertManager.Instance.ShowAdmobBanner ();
		var raceData = GameObject.FindGameObjectWithTag("WaypointMaster").GetComponent<RaceData>();
		var playerData = raceData.players[0].pData;
		_raceTimeText.text = MathExt.formatTime(raceData.raceTime);
		_bestLapTimeText.text = MathExt.formatTime(playerData.bestLap);
		// Time trials have no finishing position, so the position texts are left as they are.
		if(raceData.raceType == RaceData.RaceType.TimeTrial) { base.BeginTransitionIn (); return; }
		var pos = raceData.positions[0];
		_positionText.text = pos + "";
		// The suffix text is optional.
		if(_positionSuffixText != null)
		{
			// Positions 2 and 3 get "nd" and "rd", and every other value gets "th".
			switch (pos)
			{
			case 2:
				_positionSuffixText.text = "nd";		
					break;
			case 3:
				_positionSuffixText.text = "rd";
					break;
				default:
				_positionSuffixText.text = "th";
					break;

			}
		}
		base.BeginTransitionIn ();
	}
}
