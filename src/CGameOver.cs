/*
 * Runs the end-of-round screen. It awards one to three stars based on how full mcMuddy's mud gauge
 * is, flies each star to a counter, then shows a next button whose sprite and target scene depend
 * on the star count. cStarShowing must run before the button is used, since it sets loadlevel,
 * which LoadLevelNewxt then loads; until then loadlevel stays 0.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CGameOver : MonoBehaviour {

    public GameObject raccoon;
    public Transform[] racoonJumpPos;
    public Image buttonImage;
    public GameObject[] star;
    public GameObject[] starMove;
    public RectTransform transformStarDest;
    public CMuddy mcMuddy;
    public Sprite[] butImageNext;
    int loadlevel;
    CPlayGroundController mcPlayController;
    public int indexStar;

    void Awake()
    {
        mcPlayController = GameObject.Find("Scripts").GetComponent<CPlayGroundController>();
    }

    /// <summary>
    /// Maps gauge fill to stars: 0 gives 3, 0.2 gives 2, 0.5 gives 1. Exactly 0.3 and negative
    /// values fall through to the final return of 1.
    /// </summary>
    int FStarCount(float muddyCount)
    {
        if(muddyCount == 0)
        {
            return 3;
        }
        else if(muddyCount >0 && muddyCount < 0.3f)
        {
            return 2;
        }
        else if(muddyCount > 0.3f)
        {
            return 1;
        }
        return 1;
    }

    void FCountStars()
    {
        indexStar = FStarCount(mcMuddy.msImage.fillAmount);
    }

    public IEnumerator cStarShowing()
    {
        FCountStars();
        int i = 0;
        yield return new WaitForSeconds(2f);
        while (i < indexStar)
        {
            // Each star waits 0.3 s after the previous one on top of the 2 s start delay, so with
            // 3 stars the third starts 2.9 s after the coroutine begins.
            yield return new WaitForSeconds(0.3f);
            Sound.Instance.FPlaySound("star");
            star[i].SetActive(true);
            starMove[i].SetActive(true);
            starMove[i].GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 720), 1, RotateMode.FastBeyond360);
            starMove[i].GetComponent<RectTransform>().DOScale(new Vector3(0.2f, 0.2f, 0.2f), 1);
            // The shared star total and its label go up only when each flight finishes, one second
            // after launch.
            starMove[i].GetComponent<RectTransform>().DOAnchorPos(transformStarDest.localPosition, 1).OnComplete(() =>
            {
                CDataMenu.starCount++;
                mcPlayController.msStarCount.text = CDataMenu.starCount.ToString();
            });
            i++;
        }
        // 3 stars return to the menu's wardrobe; fewer load scene 2, the bathroom.
        if (indexStar == 3)
        {
            print("3 stars");
            buttonImage.sprite = butImageNext[0];
            Sound.Instance.PlayVoise("16");
            CMenuController.scene = (int)WindowType.Garderob;
            loadlevel = 0;
        }
        else
        {
            print("else stars");
            buttonImage.sprite = butImageNext[1];
            Sound.Instance.PlayVoise("13");
            loadlevel = 2;
        }
        yield return new WaitForSeconds(1f);
        buttonImage.gameObject.SetActive(true);
        buttonImage.rectTransform.DOScale(Vector3.one, 0.5f);
        // After 10 s the button starts punching in an endless loop to draw attention.
        yield return new WaitForSeconds(10f);
        buttonImage.rectTransform.DOPunchScale(new Vector3(0.003f, 0.003f, 0.003f), 0.7f, 5, 1).SetLoops(-1, LoopType.Restart);
    }

    public void LoadLevelNewxt()
    {
        Sound.Instance.FPlaySound("play");
        UnityAnalyticsManager.CustomEvent("GameOver", new Dictionary<string, object>()
        {
            { "SceneEnd = starCount", indexStar }
        });
        ManagerGoogle.Instance.ShowFullscreenBanner();
        SceneManager.LoadScene(loadlevel);
    }

}
