/*
 * Picks distinct random ints and shuffles them.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;


public class Randomizer : MonoBehaviour {

    public static Randomizer Instance;
    // Use this for initialization


    void Awake(){
        Instance = this;
    }

	/// <summary>
	/// Floyd's method: each top from max - count to max - 1 draws in min..top, and a repeat adds
	/// top, which no earlier draw could reach; e.g. count 3, min 0, max 5 yields three values in
	/// 0..4, then shuffled.
	/// </summary>
	public List<int> GenerateRandom(int count, int min, int max)
	{
		var random = new System.Random();
		if (max <= min || count < 0 || (count > max - min && max - min > 0))
		{
			throw new ArgumentOutOfRangeException("Range " + min + " to " + max + " (" + ((Int64)max - (Int64)min) + " values), or count " + count + " is illegal");
		}

		HashSet<int> candidates = new HashSet<int>();

		for (int top = max - count; top < max; top++)
		{
			if (!candidates.Add(random.Next(min, top + 1)))
			{
				candidates.Add(top);
			}
		}

		List<int> result = candidates.ToList();
		for (int i = result.Count - 1; i > 0; i--)
		{ 
			int k = random.Next(i + 1);
			int tmp = result[k];
			result[k] = result[i];
			result[i] = tmp; 
		} 

		return result;
	}
}
