/*
 * Keeps a static list of spawn positions with yaw facings; MoveMeToRandomPoint picks one uniformly
 * and moves and turns a transform there.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPoint
{
	public Vector3 position;
	public float facing;
	public SpawnPointFlag type;
	public GameObject usedBy;

	public SpawnPoint (Vector3 _position, float _facing, SpawnPointFlag _type)
	{
		position = _position;
		facing = _facing;
		type = _type;
	}
}

public class SpawnPointTracker
{
	static List<SpawnPoint> allPoints;
	public static void ClearAll ()
	{
		// This must run before AddAir or AddGround, which add to the list it creates.
		allPoints = new List<SpawnPoint>();
	}
	public static void AddAir (Vector3 pos, float facing = -1)
	{
		allPoints.Add(new SpawnPoint(pos, facing, SpawnPointFlag.SPAWN_AIR));
	}
	public static void AddGround (Vector3 pos, float facing = -1)
	{
		allPoints.Add(new SpawnPoint(pos, facing, SpawnPointFlag.SPAWN_GROUND));
	}
	public static void MoveMeToRandomPoint (Transform tr)
	{
		if (allPoints != null && allPoints.Count > 0) {
			// Integer Random.Range excludes the upper bound, so every index is valid.
			int c = Random.Range(0, allPoints.Count);
			SpawnPoint sp = allPoints[c];
			tr.position = sp.position;
			tr.rotation = Quaternion.Euler(0, sp.facing, 0);
		}
	}
}
