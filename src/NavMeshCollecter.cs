/*
 * Keeps a static list of MeshFilters, shared by all callers, that persists until entries are
 * removed. On request it turns the entries that are still valid into mesh build sources for the
 * navigation mesh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NavMeshCollecter
{
	private static List<MeshFilter> s_Meshes = new List<MeshFilter>();

	public static void AddMesh(MeshFilter mesh)
	{
		s_Meshes.Add(mesh);
	}

	public static void AddMesh(MeshFilter[] meshArray)
	{
		s_Meshes.AddRange(meshArray);
	}

	public static void AddMesh(List<MeshFilter> meshArray)
	{
		s_Meshes.AddRange(meshArray);
	}

	public static void Remove(MeshFilter[] meshArray)
	{
		for (int i = 0; i < meshArray.Length; i++)
		{
			// List.Remove drops only the first match, so a filter added twice stays registered
			// until it is removed twice.
			s_Meshes.Remove(meshArray[i]);
		}
	}

	public static void Remove(List<MeshFilter> meshArray)
	{
		for (int i = 0; i < meshArray.Count; i++)
		{
			s_Meshes.Remove(meshArray[i]);
		}
	}

	public static void Collect(ref List<NavMeshBuildSource> sources)
	{
		sources.Clear();
		for (int i = 0; i < s_Meshes.Count; i++)
		{
			MeshFilter meshFilter = s_Meshes[i];
			// Unity's null check also skips filters and meshes that were destroyed but never
			// removed from the list.
			if (meshFilter != null)
			{
				Mesh sharedMesh = meshFilter.sharedMesh;
				if (sharedMesh != null)
				{
					NavMeshBuildSource item = default(NavMeshBuildSource);
					item.shape = NavMeshBuildSourceShape.Mesh;
					item.sourceObject = sharedMesh;
					// The world matrix is captured at this moment, so a later move only takes
					// effect after another Collect. Area 0 is Unity's built-in Walkable area.
					item.transform = meshFilter.transform.localToWorldMatrix;
					item.area = 0;
					sources.Add(item);
				}
			}
		}
	}
}
