/*
 * Carries one shot's result to onFire listeners: the shooter, the summed ring score, the muzzle
 * position, and parallel lists of hit targets and hit points.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireData
{
    public ShootingPlayerController firePlayer;
    public int ring;
	
	public Vector3 firePosition;
	public List<Vector3> targetPositions = new List<Vector3>();
	public List<ShootingTarget> targets = new List<ShootingTarget>();
	
	public bool isMiss
	{
		get {
			if (targets.Count <= 0)
			return true;
			return false;
		}
	}

	/// <summary>
	/// A point paired with a target is stored in that target's local space and converted back to
	/// world space here. An unpaired point is already a world position. An index past both lists
	/// gives Vector3.zero.
	/// </summary>
	public Vector3 GetHitPosition( int index )
	{
		if (index < targets.Count && index < targetPositions.Count)
		{
			return targets[index].transform.TransformPoint(targetPositions[index]);
		}
		else if (index < targetPositions.Count)
		{
			return targetPositions[index];
		}
		return Vector3.zero;
	}
}
