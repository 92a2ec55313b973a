/*
 * Lets the player browse vehicles from the "Vehicles" resource, showing one model at a time under
 * a container and raising a locked or unlocked event. The chosen index is restored from
 * PlayerPrefs on start and saved on disable. A completed Chartboost rewarded video unlocks the
 * selected vehicle and is listened for only while enabled.
 */
using System;
using System.Linq;
using ChartboostSDK;
using MivirenLabs;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class VehicleSelectScreen : BaseScreen
{
	
	[SerializeField]
	private Transform _vehicleContainer;

	[SerializeField]
	private UnityEvent _selectedUnlockedVehicle;

	[SerializeField]
	private UnityEvent _selectedLockedVehicle;

	

	/// <summary>
	/// _index is the shown vehicle and is the value that gets saved.
	/// </summary>
	private int _index,_initialIndex;

	[NonSerialized]
	private GameObject _currentVehicle;

	private VehicleData[] _vehicles;

	private void Start()
	{
		VehicleSelectData data = Resources.Load<VehicleSelectData>("Vehicles");
		if(data != null)
			_vehicles= data.Vehicles.ToArray();

		_initialIndex = _index = PlayerPrefs.GetInt("vehicle-index", 0);
		ShowVehicle(_initialIndex);
	}

	private void OnEnable()
	{
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	private void OnDisable()
	{
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		PlayerPrefs.SetInt("vehicle-index",_index);
		PlayerPrefs.Save();
	}

	public void SelectNextvehicle()
	{
		_index = (_index + 1).GetCount(0, _vehicles.Length - 1);
		ShowVehicle(_index);
	}

	public void SelectPreviousVehicle()
	{
		_index = (_index - 1).GetCount(0, _vehicles.Length - 1);
		ShowVehicle(_index);
	}

	public void UnlockVehicle()
	{
		Chartboost.showRewardedVideo(CBLocation.Default);
	}

	private void ShowVehicle(int index)
	{
		if(_currentVehicle != null)
		{
			_currentVehicle.SetActive(false);
			_currentVehicle = null;
		}

		string prefabName = _vehicles[index].Prefab.name;

		// A model already under the container with the prefab's name is reactivated instead of
		// being instantiated again.
		foreach (Transform t in _vehicleContainer)
		{
			if(!t.name.Equals(prefabName)) continue;
			_currentVehicle = t.gameObject;
			break;
		}

		if(_currentVehicle == null)
		{
			// Renaming the clone to the prefab name, which drops Unity's "(Clone)" suffix, lets
			// the search above find it next time. The local transform resets seat it at the
			// container's origin.
			_currentVehicle = Instantiate(_vehicles[index].Prefab) as GameObject;
			_currentVehicle.transform.parent = _vehicleContainer;
			_currentVehicle.name = prefabName;
			_currentVehicle.transform.localScale = Vector3.one;
			_currentVehicle.transform.localPosition = Vector3.zero;
			_currentVehicle.transform.localRotation = Quaternion.identity;
		}

		_currentVehicle.SetActive (true);


		if (_vehicles [_index].Locked) {
			_selectedLockedVehicle.Invoke ();
		} else {
			_selectedUnlockedVehicle.Invoke ();
		}


		

	}
	
	
	private void HandleOnAdShown(object sender, AdSuccessMessage adSuccessMessage)
	{
		if(ReferenceEquals(sender, this) && !adSuccessMessage.WasAdSkipped)
		{
			_vehicles[_index].Locked = false;
			_selectedUnlockedVehicle.Invoke();
		}
	}
	
	private void HandleOnAdFailed(object sender, AdErroMessage adErroMessage)
	{
		if(!ReferenceEquals(sender, this)) return;

	}

	/// <summary>
	/// Unlocks the currently selected vehicle for any location or reward amount.
	/// </summary>
	private void didCompleteRewardedVideo (CBLocation location, int reward) {
		_vehicles[_index].Locked = false;
		_selectedUnlockedVehicle.Invoke();
	}
}
