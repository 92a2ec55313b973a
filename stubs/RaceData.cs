// Stand-in for the race itself, which is not rebuilt: Finish stands for a race driven to its end.
using UnityEngine;

public class RaceData : MonoBehaviour
{
	public enum RaceType { Circuit, TimeTrial }

	public class PlayerData
	{
		public float bestLap;
		public bool finished;
	}

	public class Player
	{
		public PlayerData pData = new();
		public Transform vehicle;
		public Vector3 respawnPoint;
	}

	public RaceType raceType;
	public float raceTime;
	public int[] positions = { 0 };
	public Player[] players = { new() };

	public void Finish(int position, float raceTime, float bestLap)
	{
		positions[0] = position;
		this.raceTime = raceTime;
		players[0].pData.bestLap = bestLap;
		players[0].pData.finished = true;
	}

	void Update()
	{
		if (!UniversalInput.ResetKey) return;
		UniversalInput.ResetKey = false;
		players[0].vehicle.position = players[0].respawnPoint;
	}
}
