/*
 * Lets a ScriptableObject store a three-level jagged int array. Unity's serializer cannot hold
 * int[][][] directly, so each level is wrapped in a [Serializable] class: TArray1 holds TArray2
 * rows, and each TArray2 holds the ints. SetTArrays fills the wrappers from a jagged array, and
 * GetTArrays builds a new jagged array from them. Both copy element by element, so the caller's
 * arrays never share storage with the stored ones.
 */
using UnityEngine;
using System;

[Serializable]
public class TArray1
{
    public TArray2[] tArray2;
}

[Serializable]
public class TArray2
{
    public int[] tArray3;
}

public class TriangleArray : ScriptableObject
{
    public TArray1[] tArray;

    /// <summary>
    /// Returns a new array each call, so changing the result does not touch the serialized data.
    /// </summary>
    public int[][][] GetTArrays()
    {
        int[][][] ints = new int[tArray.Length][][];

        for (int i = 0; i < tArray.Length; i++)
        {
            int[][] secondIn = new int[tArray[i].tArray2.Length][];

            for (int ii = 0; ii < secondIn.Length; ii++)
            {
                int[] thirdIn = new int[tArray[i].tArray2[ii].tArray3.Length];

                for (int iii = 0; iii < thirdIn.Length; iii++)
                {
                    thirdIn[iii] = tArray[i].tArray2[ii].tArray3[iii];
                }
                secondIn[ii] = thirdIn;
            }
            ints[i] = secondIn;
        }
        return ints;

    }

    /// <summary>
    /// Replaces the whole stored structure rather than merging with it. An empty outer array leaves
    /// tArray with length 0.
    /// </summary>
    public void SetTArrays(int[][][] indices)
    {
        tArray = new TArray1[indices.Length];

        for (int i = 0; i < indices.Length;i++)
        {
            tArray[i] = new TArray1();
            tArray[i].tArray2 = new TArray2[indices[i].Length];
            for (int j = 0; j < indices[i].Length; j ++)
            {
                tArray[i].tArray2[j] = new TArray2();
                tArray[i].tArray2[j].tArray3 = new int[indices[i][j].Length];
                for (int k = 0; k < indices[i][j].Length; k ++)
                {
                    tArray[i].tArray2[j].tArray3[k] = indices[i][j][k];
                }
            }
        }
    }
}
