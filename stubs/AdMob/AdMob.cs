// Stand-in for the AdMob plug-in (AdmobAd, AdmobAdAgent): no ad is fetched or drawn. Each step is printed and
// raises the agent's events: a load the receive event on the next frame, showing the banner OnAdShown, hiding
// it OnAdHidden, showing the interstitial OnPresentScreenInterstitial and at once OnDismissScreenInterstitial.
using System;
using UnityEngine;

public class AdmobAd
{
    public enum BannerAdType { Universal_Banner_320x50 }
    public enum AdLayout { Top_Centered, Bottom_Centered }

    static AdmobAd instance;
    bool disabled, bannerShown;
    AdLayout layout;

    public static AdmobAd Instance() => instance ?? (instance = new AdmobAd());

    static void Log(string step) => Debug.Log("AdMob: " + step);

    public void Init(string bannerId, string interstitialId) => Log("init " + bannerId + " " + interstitialId);
    public void EnableAd() { disabled = false; Log("ads enabled"); }
    public void RefreshBannerAd() => Log("banner refreshed");
    public void DestroyBannerAd() { bannerShown = false; Log("banner destroyed"); }

    public void DisableAd()
    {
        HideBannerAd();
        disabled = true;
        Log("ads disabled");
    }

    public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hide)
    {
        if (disabled) return;
        this.layout = layout;
        Log("banner loaded");
        Engine.Later(() => AdmobAdAgent.OnReceiveAd?.Invoke());
    }

    public void ShowBannerAd()
    {
        if (disabled) return;
        bannerShown = true;
        Log("banner shown at " + layout);
        AdmobAdAgent.OnAdShown?.Invoke();
    }

    public void HideBannerAd()
    {
        if (!bannerShown) return;
        bannerShown = false;
        Log("banner hidden");
        AdmobAdAgent.OnAdHidden?.Invoke();
    }

    public void RepositionBannerAd(AdLayout layout)
    {
        this.layout = layout;
        if (bannerShown) Log("banner moved to " + layout);
    }

    public void LoadInterstitialAd(bool hide)
    {
        if (disabled) return;
        Log("interstitial loaded");
        Engine.Later(() => AdmobAdAgent.OnReceiveAdInterstitial?.Invoke());
    }

    public void ShowInterstitialAd()
    {
        if (disabled) return;
        Log("interstitial shown");
        AdmobAdAgent.OnPresentScreenInterstitial?.Invoke();
        Log("interstitial closed");
        AdmobAdAgent.OnDismissScreenInterstitial?.Invoke();
    }
}

public static class AdmobAdAgent
{
    public static Action OnReceiveAd, OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial,
        OnAdShown, OnAdHidden, OnLeaveApplicationInterstitial, OnLeaveApplication;
    public static Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;

    /// <summary>Keeps the first object given across scene loads.</summary>
    public static void RetainGameObject(ref bool found, GameObject go)
    {
        if (found) return;
        found = true;
        UnityEngine.Object.DontDestroyOnLoad(go);
    }
}
