/*
 * Wraps the Advertisements singleton for banners, interstitials and rewarded videos, and pays 100
 * gems when a rewarded video finishes. The first AdsManager claims the static instance and later
 * copies destroy themselves. Start finds the PlayerController, which ShowRewardedAd and its
 * completion callback both use, so those calls only work after Start has run. After a reward the
 * gem total is saved to PlayerPrefs under "GemPlayer".
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    
    /// <summary>
    /// Static, so the count is shared across scenes and instances and only every other call to
    /// ShowInterstilial shows an ad.
    /// </summary>
    private static int interstitialCalls;
    public static AdsManager instance = null;
    PlayerController playerController;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second manager removes its whole GameObject, not just this component, so the first
            // instance stays the only one.
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
    }
    public void ShowBanner()
    {
        Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM);
        Debug.Log("ShowBanner");
    }
    public void HideBanner()
    {
        Advertisements.Instance.HideBanner();
    }
    public void ShowInterstilial()
    {
        
        // Calls 0, 2, 4 and so on show an ad, while calls 1, 3 and 5 only advance the counter.
        if (interstitialCalls % 2 == 0)
        {
            Advertisements.Instance.ShowInterstitial();
            Debug.Log("ShowInterstilial");
        }
        interstitialCalls++;
        
    }
    public void ShowRewardedAd()
    {    
        
        Advertisements.Instance.ShowRewardedVideo(VedioComblet);
        // The shop opens at once with the current gem count, before the video has finished.
        UiManager.instance.OpenShop(playerController.Gem);
        Debug.Log("ShowRewardedAd");
    }
    /// <summary>
    /// Callback handed to ShowRewardedVideo; when the flag is false nothing is granted.
    /// </summary>
    private void VedioComblet (bool combleted)
    {
        if (combleted)
        {
            playerController.AddGem(100);
            UiManager.instance.OpenShop(playerController.Gem);
            // Saved right after adding the gems so the reward persists past a restart.
            PlayerPrefs.SetInt("GemPlayer", playerController.Gem);           
            PlayerPrefs.Save();
        }
    }
}
