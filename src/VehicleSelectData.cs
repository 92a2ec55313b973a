/*
 * An asset listing vehicles, each a prefab with a locked flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VehicleSelectData : ScriptableObject
{
	public List<VehicleData> Vehicles;
}

[Serializable]
public class VehicleData
{
	public GameObject Prefab;
	public bool Locked;
}
