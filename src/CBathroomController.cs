/*
 * Runs the bathroom scene. On start it shows a top banner, logs an analytics event, fills a fixed
 * pool of bubble objects and plays a voice line. Each frame it starts at most one free pooled
 * bubble, no more often than every 0.7 seconds. Cleared mud spots report in through the static
 * Instance, and the fifth one hides the tip, plays another voice line and scales in the play
 * button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class CBathroomController : MonoBehaviour {
    /// <summary>
    /// Set in Awake so mud spots and the brush can reach this scene's controller; a later Awake
    /// overwrites it.
    /// </summary>
    public static CBathroomController Instance;
    public Transform bubblestart;
    public int mMuddyCountClear;

    public RectTransform msPlay;
    /// <summary>
    /// Filled by FCreateBubble in Start; every slot must hold an object with a CBubble component,
    /// since FGenerateBubbles reads it without a null check.
    /// </summary>
    private GameObject[] bubblePool = new GameObject[15];
    public Sprite[] bubbles;
    public GameObject prefabBuble;
    private float mTime;

    public bool ShowTip;

    void Awake()
    {
        Instance = this;
    }
    void Start() {
        ManagerGoogle.Instance.ShowSmallBanner();
        ManagerGoogle.Instance.RepositionBanner(AdmobAd.AdLayout.Top_Centered);

        UnityAnalyticsManager.CustomEvent("bathroom");
        ShowTip = true;
        mTime = Time.time;
        FCreateBubble();
        Sound.Instance.PlayVoise("14");
    }
	void Update () {
        FGenerateBubbles();
	}

    public void FAddMuddyCount()
    {
        mMuddyCountClear++;
        // Fires on the fifth cleared spot and again on any later one.
        if(mMuddyCountClear >= 5)
        {
            ShowTip = false;
            print("isnd");
            Sound.Instance.PlayVoise("16");
            FPlayingPlay();
        }
    }

    void FPlayingPlay()
    {
        msPlay.gameObject.SetActive(true);
        msPlay.DOScale(Vector3.one, 1f);
        // Makes the menu reopen the wardrobe once washing is done.
        CMenuController.scene = (int)WindowType.Garderob;
    }

    public void BackToDressing()
    {
        ManagerGoogle.Instance.ShowFullscreenBanner();
        SceneManager.LoadScene(0);
    }

    void FGenerateBubbles()
    {
        // Example: if a bubble started at 3.0 s, the next can start once Time.time passes 3.7 s;
        // if no slot is free the timer is still reset, so the check waits another 0.7 s.
        if(mTime + 0.7f < Time.time)
        {
            mTime = Time.time;
            for (int i = 0; i < bubblePool.Length; i++)
            {
                if (bubblePool[i].GetComponent<CBubble>().isFree)
                {
                    bubblePool[i].GetComponent<CBubble>().FStart();
                    break;
                }
            }
        }
    }
    void FCreateBubble()
    {
        for (int i = 0; i < bubblePool.Length; i++)
        {
            bubblePool[i] = Instantiate(prefabBuble, bubblestart.position, Quaternion.identity) as GameObject;
        }
        print(bubblePool.Length);
    }
}
