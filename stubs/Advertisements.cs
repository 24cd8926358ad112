// Stand-in for the ads plug-in (Advertisements, BannerPosition). It shows no ads and reaches no
// network: consent is kept in PlayerPrefs, and once Initialize() has run each ad prints a line.
// Before that nothing is shown and a rewarded video reports that it was not watched. See README.md.
using System;
using UnityEngine;

public enum BannerPosition { BOTTOM }

public class Advertisements
{
    public static Advertisements Instance { get; } = new Advertisements();
    bool initialized;

    public void Initialize() => initialized = true;
    public bool UserConsentWasSet() => PlayerPrefs.HasKey("AdsConsent");
    public void SetUserConsent(bool consent) => PlayerPrefs.SetInt("AdsConsent", consent ? 1 : 0);
    public void ShowBanner(BannerPosition position) => Show("banner shown at " + position);
    public void HideBanner() => Show("banner hidden");
    public void ShowInterstitial() => Show("interstitial");

    public void ShowRewardedVideo(Action<bool> completed)
    {
        Show("rewarded video watched");
        completed(initialized);
    }

    void Show(string ad)
    {
        if (initialized) Console.WriteLine("ad: " + ad);
    }
}
