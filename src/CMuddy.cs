/*
 * Shows one mud spot per hit, in the order held in indexes, and tweens msImage's fill up by 0.1
 * per hit. Once the fill reaches 1 the game is over.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CMuddy : MonoBehaviour
{
    public GameObject[] Spots;
    List<int> indexes;
    public int counter;
    public Image msImage;
    CPlayGroundController mcPlayGrController;

    private void Awake()
    {
        mcPlayGrController = GameObject.Find("Scripts").GetComponent<CPlayGroundController>();
    }

    void Start()
    {
        indexes = Randomizer.Instance.GenerateRandom(Spots.Length, 0, Spots.Length);
        counter = 0;
    }

    public void FSetMuddy()
    {
        int index = indexes[counter];
        Spots[index].GetComponent<SpriteRenderer>().enabled = true;
        counter++;
        // The fill tweens to 0.1 per hit so far, so overlapping hits within 1 s lose nothing.
        msImage.DOFillAmount(counter * 0.1f, 1f).OnComplete(()=> {
            // The check runs after each tween, so the tenth hit ends the game once its fill
            // finishes.
            if(msImage.fillAmount >= 1)
            {
                print("victory");
                mcPlayGrController.FGameOver();
            }
        });
    }
}
