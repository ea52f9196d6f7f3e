/*
 * Picks spawn positions from two fixed tables of world points. The first has 25 aerial points at
 * height 2000, on a grid of 3500-unit steps plus four diagonal points; the second has 8 surface
 * points at height 0 on the x and z axes. All methods are static and read the tables without
 * changing them, choosing points with UnityEngine.Random or by squared distance from a given
 * position. The first aerial point, the origin, serves as the player's default position and as the
 * fallback when a distance search finds nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcBirthPointMgr
{
	private static Vector3[] birthPoints = new Vector3[]
	{
		new Vector3(0f, 2000f, 0f),
		new Vector3(0f, 2000f, 3500f),
		new Vector3(3500f, 2000f, 0f),
		new Vector3(0f, 2000f, -3500f),
		new Vector3(-3500f, 2000f, 0f),
		new Vector3(3500f, 2000f, 3500f),
		new Vector3(3500f, 2000f, -3500f),
		new Vector3(-3500f, 2000f, -3500f),
		new Vector3(-3500f, 2000f, 3500f),
		new Vector3(3500f, 2000f, 7000f),
		new Vector3(7000f, 2000f, 3500f),
		new Vector3(7000f, 2000f, -3500f),
		new Vector3(3500f, 2000f, -7000f),
		new Vector3(-3500f, 2000f, -7000f),
		new Vector3(-7000f, 2000f, -3500f),
		new Vector3(-7000f, 2000f, 3500f),
		new Vector3(-3500f, 2000f, 7000f),
		new Vector3(0f, 2000f, 7000f),
		new Vector3(7000f, 2000f, 0f),
		new Vector3(0f, 2000f, -7000f),
		new Vector3(-7000f, 2000f, 0f),
		new Vector3(-5425f, 2000f, 5425f),
		new Vector3(5425f, 2000f, 5425f),
		new Vector3(-5425f, 2000f, -5425f),
		new Vector3(5425f, 2000f, -5425f)
	};

	private static Vector3[] warshipBirthPoints = new Vector3[]
	{
		new Vector3(3500f, 0f, 0f),
		new Vector3(-3500f, 0f, 0f),
		new Vector3(7000f, 0f, 0f),
		new Vector3(-7000f, 0f, 0f),
		new Vector3(0f, 0f, 3500f),
		new Vector3(0f, 0f, -3500f),
		new Vector3(0f, 0f, 7000f),
		new Vector3(0f, 0f, -7000f)
	};

	public NpcBirthPointMgr()
	{
	}

	public static Vector3 GetRandomBirthPoint()
	{
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
		// 24.
		return NpcBirthPointMgr.birthPoints[UnityEngine.Random.Range(0, NpcBirthPointMgr.birthPoints.Length)];
	}

	public static Vector3 GetPlayerDefaultBirthPos()
	{
		// Vector3 is a struct, so changing y alters only this copy, not the table.
		Vector3 result = NpcBirthPointMgr.birthPoints[0];
		result.y = DataMgrSingleton<EtcParam>.Inst.playerBirthPointY;
		return result;
	}

	public static List<Vector3> GetRandomBirthPoints(int count)
	{
		List<Vector3> list = new List<Vector3>();
		int[] indices = new int[NpcBirthPointMgr.birthPoints.Length];
		for (int i = 0; i < indices.Length; i++)
		{
			indices[i] = i;
		}
		// Each slot swaps with a random slot anywhere in the array, which leaves a permutation of
		// all 25 indices.
		for (int j = 0; j < indices.Length; j++)
		{
			int randomIndex = UnityEngine.Random.Range(0, indices.Length);
			int swapped = indices[j];
			indices[j] = indices[randomIndex];
			indices[randomIndex] = swapped;
		}
		// The first 25 points are distinct; after that, extra points are drawn at random and may
		// repeat. A count of 27 gives 25 distinct points plus 2 repeats, and a count of 0 or less
		// gives an empty list.
		for (int k = 0; k < count; k++)
		{
			if (k < indices.Length)
			{
				list.Add(NpcBirthPointMgr.birthPoints[indices[k]]);
			}
			else
			{
				list.Add(NpcBirthPointMgr.birthPoints[indices[UnityEngine.Random.Range(0, indices.Length)]]);
			}
		}
		return list;
	}

	public static Vector3 GetClosetPostion(Vector3 position, float distance)
	{
		// Squaring the threshold lets it be compared with sqrMagnitude without square roots; a
		// negative distance acts like its positive value.
		distance *= distance;
		Dictionary<Vector3, float> dictionary = new Dictionary<Vector3, float>();
		for (int i = 0; i < NpcBirthPointMgr.birthPoints.Length; i++)
		{
			float sqrMagnitude = (NpcBirthPointMgr.birthPoints[i] - position).sqrMagnitude;
			// Only points strictly farther than the threshold qualify. The table has no repeated
			// points, so Add never meets a duplicate key.
			if (sqrMagnitude > distance)
			{
				dictionary.Add(NpcBirthPointMgr.birthPoints[i], sqrMagnitude);
			}
		}
		// -1 means no value has been seen yet, since a real squared distance is never negative.
		float minSqrDistance = -1f;
		foreach (float sqrDistance in dictionary.Values)
		{
			if (minSqrDistance == -1f)
			{
				minSqrDistance = sqrDistance;
			}
			if (sqrDistance < minSqrDistance)
			{
				minSqrDistance = sqrDistance;
			}
		}
		foreach (Vector3 point in dictionary.Keys)
		{
			// Returns the first qualifying point at the smallest distance; when several tie, the
			// winner depends on the order the dictionary lists its keys. If no point qualifies,
			// the loop is empty and the origin entry is returned.
			if (dictionary[point] == minSqrDistance)
			{
				return point;
			}
		}
		return NpcBirthPointMgr.birthPoints[0];
	}

	public static Vector3 GetSecondClosetPostion(Vector3 position, float distance)
	{
		distance *= distance;
		Dictionary<Vector3, float> dictionary = new Dictionary<Vector3, float>();
		for (int i = 0; i < NpcBirthPointMgr.birthPoints.Length; i++)
		{
			float sqrMagnitude = (NpcBirthPointMgr.birthPoints[i] - position).sqrMagnitude;
			if (sqrMagnitude > distance)
			{
				dictionary.Add(NpcBirthPointMgr.birthPoints[i], sqrMagnitude);
			}
		}
		float minSqrDistance = -1f;
		float secondSqrDistance = -1f;
		// Tracks the two smallest distinct squared distances; a value equal to the current minimum
		// changes neither. From (0, 2000, 0) with distance 1000, the origin is excluded, the
		// minimum is 12,250,000 from the four axis points at 3500, and the second is 24,500,000
		// from the four (±3500, ±3500) points.
		foreach (float sqrDistance in dictionary.Values)
		{
			if (minSqrDistance == -1f)
			{
				minSqrDistance = sqrDistance;
			}
			if (sqrDistance < minSqrDistance)
			{
				secondSqrDistance = minSqrDistance;
				minSqrDistance = sqrDistance;
			}
			else if (sqrDistance > minSqrDistance && (secondSqrDistance == -1f || sqrDistance < secondSqrDistance))
			{
				secondSqrDistance = sqrDistance;
			}
		}
		// If fewer than two distinct distances qualify, secondSqrDistance stays -1 and the origin
		// entry is returned.
		foreach (Vector3 point in dictionary.Keys)
		{
			if (dictionary[point] == secondSqrDistance)
			{
				return point;
			}
		}
		return NpcBirthPointMgr.birthPoints[0];
	}

	public static List<Vector3> GetWarshipBirthPoints(int count)
	{
		int spacing = 600;
		// The base is one of the 8 surface points, chosen at random, and the other points line up
		// beside it.
		Vector3 basePoint = NpcBirthPointMgr.warshipBirthPoints[UnityEngine.Random.Range(0, NpcBirthPointMgr.warshipBirthPoints.Length)];
		List<Vector3> list = new List<Vector3>();
		Vector3 groundPoint = new Vector3(basePoint.x, 0f, basePoint.z);
		list.Add(groundPoint);
		bool positiveSide = true;
		int offset = spacing;
		for (int i = 1; i < count; i++)
		{
			// A base on the x axis (z equal to 0) spreads the points along z, and any other base
			// spreads them along x, so the line runs across the base's own axis.
			if (basePoint.z == 0f)
			{
				if (positiveSide)
				{
					list.Add(groundPoint + new Vector3(0f, 0f, offset));
				}
				else
				{
					list.Add(groundPoint + new Vector3(0f, 0f, -offset));
				}
			}
			else if (positiveSide)
			{
				list.Add(groundPoint + new Vector3(offset, 0f, 0f));
			}
			else
			{
				list.Add(groundPoint + new Vector3(-offset, 0f, 0f));
			}
			positiveSide = !positiveSide;
			// The offset grows after every second added point, so the two sides alternate at equal
			// distances. For count 5 from (3500, 0, 0), the z offsets are 0, 600, -600, 1200 and
			// -1200. A count of 1 or less returns the base point alone.
			if (i % 2 == 0)
			{
				offset += spacing;
			}
		}
		return list;
	}
}
