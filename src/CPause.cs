/*
 * Toggles the pause panel during play and offers restart or return to the menu. The pause field
 * alternates between 0 and 1 on each FPausaOn call, choosing open or close. While a panel
 * animation runs, all three buttons ignore taps so the toggle cannot fire twice mid-animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CPause : MonoBehaviour
{
    public RectTransform panel;
    public GameObject play;
    public GameObject back;
    public Image Pause;
    CPlayGroundController mcPlayGroundController;
    CPlayGroundMove mcPlayGroundMove;
    int pause;

    private void Awake()
    {
        mcPlayGroundController = GameObject.Find("Scripts").GetComponent<CPlayGroundController>();
        mcPlayGroundMove = GameObject.Find("Scripts").GetComponent<CPlayGroundMove>();
    }

    public void FPausaOn()
    {
        Sound.Instance.FPlaySound("tap");
        play.GetComponent<Image>().raycastTarget = false;
        back.GetComponent<Image>().raycastTarget = false;
        Pause.raycastTarget = false;
        if (pause == 0)
        {
            // Pausing stops the player's animator, jumping and the tweens with id PlayerJump.
            // isStop only turns true once the panel has opened, 0.1 s later.
            mcPlayGroundMove.player.GetComponent<Animator>().enabled = false;
            mcPlayGroundMove.player.GetComponent<CRacoon>().isAbleJump = false;
            DOTween.Pause("PlayerJump");
            panel.DOScaleY(1, 0.1f).OnComplete(() =>
            {
                play.transform.DOScale(Vector3.one, 0.1f);
                back.transform.DOScale(Vector3.one, 0.2f);
                mcPlayGroundController.isStop = true;
                play.GetComponent<Image>().raycastTarget = true;
                back.GetComponent<Image>().raycastTarget = true;
                Pause.raycastTarget = true;               
            });

        }
        else if (pause == 1)
        {
            // Resuming restores play at once, then hides the buttons and only after that folds the
            // panel, about 1 s in all, before taps work again.
            mcPlayGroundMove.player.GetComponent<Animator>().enabled = true;
            mcPlayGroundMove.player.GetComponent<CRacoon>().isAbleJump = true;
            DOTween.Play("PlayerJump");
            mcPlayGroundController.isStop = false;
            play.transform.DOScale(Vector3.zero, 0.4f);
            back.transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
            {
                panel.DOScaleY(0, 0.5f).OnComplete(() =>
                {
                    play.GetComponent<Image>().raycastTarget = true;
                    back.GetComponent<Image>().raycastTarget = true;
                    Pause.raycastTarget = true;
                });
            });
        }
        // Flipped synchronously, while the tweens above are still running.
        pause = pause == 0 ? 1 : 0;
    }

    public void Restart()
    {
        Sound.Instance.FPlaySound("tap");
        ManagerGoogle.Instance.ShowFullscreenBanner();
        // Loads scene index 1 after a fullscreen ad.
        SceneManager.LoadScene(1);
    }
    public void Back()
    {
        UnityAnalyticsManager.CustomEvent("backtoMenu", null);
        Sound.Instance.FPlaySound("tap");
        // Makes the menu reopen the wardrobe instead of the default.
        CMenuController.scene = (int)WindowType.Garderob;
        ManagerGoogle.Instance.ShowFullscreenBanner();
        SceneManager.LoadScene(0);
    }
}
