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
		NavMeshHit hit;
		if (!NavMesh.SamplePosition(targetPoint, out hit, 100f, NavMesh.AllAreas))
		{
			return false;
		}
		NavMeshHit hit2;
		if (!NavMesh.SamplePosition(position, out hit2, 100f, NavMesh.AllAreas))
		{
			return false;
		}
		return NavMesh.CalculatePath(hit2.position, hit.position, NavMesh.AllAreas, path);
	}
}
