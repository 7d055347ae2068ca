/*
 * Snaps both endpoints to the nearest navmesh point within 100 units and returns false if either
 * snap fails. Otherwise it returns NavMesh.CalculatePath's result and fills path.
 */
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshUtils
{
	public static bool CalculatePath(Vector3 position, Vector3 targetPoint, NavMeshPath path)
	{
		NavMeshHit targetHit;
		if (!NavMesh.SamplePosition(targetPoint, out targetHit, 100f, NavMesh.AllAreas))
		{
			return false;
		}
		NavMeshHit startHit;
		if (!NavMesh.SamplePosition(position, out startHit, 100f, NavMesh.AllAreas))
		{
			return false;
		}
		return NavMesh.CalculatePath(startHit.position, targetHit.position, NavMesh.AllAreas, path);
	}
}
