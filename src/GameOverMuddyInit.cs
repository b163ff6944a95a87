/*
 * Shows count mud sprites on the game-over panel at indices from Randomizer; it is private, so it
 * is reached by SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverMuddyInit : MonoBehaviour {
    public GameObject[] Muddies;



    private void ShowMuddy(int count)
    {
        List<int> item = Randomizer.Instance.GenerateRandom(count, 0, Muddies.Length);

        for (int i = 0; i < item.Count; i++)
        {
            Muddies[item[i]].GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
