/*
 * Random helpers built on UnityEngine.Random.
 */
using UnityEngine;
using System;

public static class TinyRand
{
    public static int Weights(int[] chances)
    {
        int cumulativeWeight = 0;
        int totalWeights = 0;

        for (int i = 0; i < chances.Length; ++i)
        {
            totalWeights += chances[i];
        }

        // Integer Range excludes the maximum. Weights [1,3] give a total of 4: a draw of 0 returns
        // index 0 and draws 1 to 3 return index 1, so the odds are 25% and 75%. Zero weights are
        // never picked, and an all-zero array returns 0.
        int RandSelect = UnityEngine.Random.Range(0, totalWeights);
        for (int i = 0; i < chances.Length; ++i)
        {
            cumulativeWeight += chances[i];
            if (RandSelect < cumulativeWeight)
            {
                return i;
            }
        }

        return 0;
    }

    public static bool Bool()
    {
        // The integer range yields 0 or 1, so each result has half the odds.
        return UnityEngine.Random.Range(0, 2) == 0 ? true : false;
    }
}
