using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the lane and its puddles left while the level runs, drops what went off screen and asks for new
/// pieces; a puddle reaching the raccoon muddies it, unless the raccoon is in the air.
/// </summary>
public class CPlayGroundMove : MonoBehaviour
{
    public GameObject player;
    public float speed = 3;
    /// <summary>
    /// Anything left of this x is off screen.
    /// </summary>
    public float screenLeft = -8;
    public string[] jumpSounds = { "jump" };
    List<Transform> mlGround = new List<Transform>();
    List<Transform> mlMuddy = new List<Transform>();
    HashSet<Transform> passed = new HashSet<Transform>();
    CPlayGroundController mcPlayGrController;
    CGanarateLane mcGanarateLane;

    void Awake()
    {
        mcPlayGrController = GetComponent<CPlayGroundController>();
        mcGanarateLane = GetComponent<CGanarateLane>();
    }

    public void FAddPlayGroundItem(Transform item)
    {
        mlGround.Add(item);
    }

    public void FAddMuddyItem(Transform item)
    {
        mlMuddy.Add(item);
    }

    void Update()
    {
        if (mcPlayGrController.isStop) { return; }
        FMove(mlGround);
        FMove(mlMuddy);
        foreach (Transform muddy in mlMuddy)
        {
            // Each puddle counts once, when it reaches the raccoon.
            if (muddy.position.x <= player.transform.position.x && passed.Add(muddy))
            {
                if (player.GetComponent<CRacoon>().isAbleJump)
                {
                    player.GetComponent<CMuddy>().FSetMuddy();
                }
                else
                {
                    Sound.Instance.GetRandomSound(0, jumpSounds);
                }
            }
        }
        mcGanarateLane.FGenerateNewItem();
        mcGanarateLane.FGenerateMuddle();
    }

    void FMove(List<Transform> items)
    {
        for (int i = items.Count - 1; i >= 0; i--)
        {
            items[i].position += Vector3.left * speed * Time.deltaTime;
            if (items[i].position.x < screenLeft)
            {
                passed.Remove(items[i]);
                Destroy(items[i].gameObject);
                items.RemoveAt(i);
            }
        }
    }
}
