using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// Runs the level: shows the stars, and ends the run once the level's time has run or the mud gauge is full.
/// </summary>
public class CPlayGroundController : MonoBehaviour
{
    public Text msStarCount;
    public bool isStop;
    public float levelTime = 60;
    public GameObject gameOverPanel;
    float mTime;
    bool isOver;

    void Start()
    {
        msStarCount.text = CDataMenu.starCount.ToString();
    }

    void Update()
    {
        if (isStop) { return; }
        mTime += Time.deltaTime;
        if (mTime >= levelTime)
        {
            FGameOver();
        }
    }

    /// <summary>
    /// Stops the lane and the raccoon, shows the game-over panel with one mud spot per puddle hit, then the
    /// stars.
    /// </summary>
    public void FGameOver()
    {
        if (isOver) { return; }
        isOver = true;
        isStop = true;
        CRacoon.Instance.isAbleJump = false;
        CRacoon.Instance.GetComponent<Animator>().enabled = false;
        DOTween.Pause("PlayerJump");
        gameOverPanel.SetActive(true);
        CGameOver mcGameOver = gameOverPanel.GetComponent<CGameOver>();
        gameOverPanel.SendMessage("ShowMuddy", mcGameOver.mcMuddy.counter);
        mcGameOver.StartCoroutine(mcGameOver.cStarShowing());
    }
}

[Serializable]
public class GarderobPlace
{
    public DressType type;
    public RectTransform mParentTransform;
    public int step;
}

[Serializable]
public class PlayGroundElement
{
    public GameObject prefab;
    public Transform endPoint;
    public float priority;
}
