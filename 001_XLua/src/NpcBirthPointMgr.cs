using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fixed spawn points all at height 2000 on a grid with 3500 spacing, plus four diagonal points at
/// 5425 on each axis.
/// </summary>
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

	/// <summary>
	/// Warship points lie on the X or Z axis at height 0, 3500 or 7000 from the origin.
	/// </summary>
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
		return NpcBirthPointMgr.birthPoints[UnityEngine.Random.Range(0, NpcBirthPointMgr.birthPoints.Length)];
	}

	public static Vector3 GetPlayerDefaultBirthPos()
	{
		// The first point, at the origin, is used with its height replaced from configuration.
		Vector3 result = NpcBirthPointMgr.birthPoints[0];
		result.y = (float)DataMgrSingleton<EtcParam>.Inst.playerBirthPointY;
		return result;
	}

	public static List<Vector3> GetRandomBirthPoints(int num)
	{
		List<Vector3> list = new List<Vector3>();
		int[] array = new int[NpcBirthPointMgr.birthPoints.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = i;
		}
		// Each slot is swapped with one picked from the whole array, so the shuffle can be uneven,
		// but every index still appears exactly once.
		for (int j = 0; j < array.Length; j++)
		{
			int num2 = UnityEngine.Random.Range(0, array.Length);
			int num3 = array[j];
			array[j] = array[num2];
			array[num2] = num3;
		}
		// The first 25 points are distinct; any request beyond that repeats random points.
		for (int k = 0; k < num; k++)
		{
			if (k < array.Length)
			{
				list.Add(NpcBirthPointMgr.birthPoints[array[k]]);
			}
			else
			{
				list.Add(NpcBirthPointMgr.birthPoints[array[UnityEngine.Random.Range(0, array.Length)]]);
			}
		}
		return list;
	}

	public static Vector3 GetClosetPostion(Vector3 position, float distance)
	{
		// Compared against squared magnitudes, so the distance is squared once here.
		distance *= distance;
		Dictionary<Vector3, float> dictionary = new Dictionary<Vector3, float>();
		for (int i = 0; i < NpcBirthPointMgr.birthPoints.Length; i++)
		{
			float sqrMagnitude = (NpcBirthPointMgr.birthPoints[i] - position).sqrMagnitude;
			if (sqrMagnitude > distance)
			{
				// Only points strictly farther away than the distance are kept; the points are all
				// different, so Add never meets a duplicate key.
				dictionary.Add(NpcBirthPointMgr.birthPoints[i], sqrMagnitude);
			}
		}
		float num = -1f;
		foreach (float current in dictionary.Values)
		{
			if (num == -1f)
			{
				num = current;
			}
			if (current < num)
			{
				num = current;
			}
		}
		foreach (Vector3 current2 in dictionary.Keys)
		{
			if (dictionary[current2] == num)
			{
				return current2;
			}
		}
		// When every point lies within the distance, the origin point is returned.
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
		float num = -1f;
		float num2 = -1f;
		foreach (float current in dictionary.Values)
		{
			if (num == -1f)
			{
				num = current;
			}
			// The smallest value seen so far moves down to second place; values equal to the
			// smallest are not counted as second.
			if (current < num)
			{
				num2 = num;
				num = current;
			}
			else if (current > num && (num2 == -1f || current < num2))
			{
				num2 = current;
			}
		}
		foreach (Vector3 current2 in dictionary.Keys)
		{
			if (dictionary[current2] == num2)
			{
				return current2;
			}
		}
		// Falls back to the first point when fewer than two distinct farther distances exist.
		return NpcBirthPointMgr.birthPoints[0];
	}

	public static List<Vector3> GetWarshipBirthPoints(int num)
	{
		// Ships line up 600 apart, across the axis the base point lies on, alternating sides: for
		// 5 ships the offsets are 0, +600, -600, +1200, -1200.
		int num2 = 600;
		Vector3 vector = NpcBirthPointMgr.warshipBirthPoints[UnityEngine.Random.Range(0, NpcBirthPointMgr.warshipBirthPoints.Length)];
		List<Vector3> list = new List<Vector3>();
		Vector3 vector2 = new Vector3(vector.x, 0f, vector.z);
		list.Add(vector2);
		bool flag = true;
		int num3 = num2;
		for (int i = 1; i < num; i++)
		{
			if (vector.z == 0f)
			{
				if (flag)
				{
					list.Add(vector2 + new Vector3(0f, 0f, (float)num3));
				}
				else
				{
					list.Add(vector2 + new Vector3(0f, 0f, (float)(-(float)num3)));
				}
			}
			else if (flag)
			{
				list.Add(vector2 + new Vector3((float)num3, 0f, 0f));
			}
			else
			{
				list.Add(vector2 + new Vector3((float)(-(float)num3), 0f, 0f));
			}
			flag = !flag;
			// The gap grows only after each pair is placed, so both sides share a distance.
			if (i % 2 == 0)
			{
				num3 += num2;
			}
		}
		return list;
	}
}
