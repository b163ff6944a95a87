using UnityEngine;

/// <summary>
/// One instance for the whole game: shows the ads through AdmobManager only while they are on, and hides
/// the remove-ads button once they were bought off.
/// </summary>
public class ManagerGoogle : MonoBehaviour
{
    public static ManagerGoogle Instance;
    public GameObject purchase_btn;

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }

    bool IsAdsOn
    {
        get { return !AdmobManager.Instance.isAdvertsDisabled; }
    }

    public void Init()
    {
        AdmobManager.Instance.Init();
        if (!IsAdsOn && purchase_btn != null)
        {
            purchase_btn.SetActive(false);
        }
    }

    public void ShowSmallBanner()
    {
        if (IsAdsOn)
        {
            AdmobManager.Instance.ShowBanner();
        }
    }

    public void RepositionBanner(AdmobAd.AdLayout layout)
    {
        if (IsAdsOn)
        {
            AdmobAd.Instance().RepositionBannerAd(layout);
        }
    }

    public void ShowFullscreenBanner()
    {
        if (IsAdsOn)
        {
            AdmobManager.Instance.ShowInterstitial();
        }
    }
}
