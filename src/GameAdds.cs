using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GameAdds : MonoBehaviour
{
    /// <summary>
    /// Empty and never read.
    /// </summary>
    private const string AD_UNIT_ID = "";
    //Interstial Ad
    private const string INTERSTITIAL_ID = "ca-app-pub-0000000000000000/0000000000";

    private InterstitialAd interstitial;
    public bool adsTrigger;
    public static GameAdds instance;

    // Use this for initialization
    void Start()
    {
        instance = this;

        RequestInterstitial();
    }

    // Each Game scene load makes a new GameAdds, so the one going away releases its ad.
    void OnDestroy()
    {
        interstitial.Destroy();
    }
    
    /// <summary>
    /// Sets adsTrigger even when nothing is shown; if the ad has not loaded, the call does nothing.
    /// </summary>
    public void admobInterstitial()
    {
        print("Entered google ads");
        adsTrigger = true;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }


    /// <summary>
    /// Builds a new interstitial each time it is called. The only call is in Start, so at most one
    /// ad loads per GameAdds instance, and OnDestroy releases it.
    /// </summary>
    public void RequestInterstitial()
    {
        // Initialize an InterstitialAd.

        interstitial = new InterstitialAd(INTERSTITIAL_ID);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

    }

    /// <summary>
    /// Builds a request with test devices, targeting and an extra; nothing calls it.
    /// </summary>
    public AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
        .AddTestDevice(AdRequest.TestDeviceSimulator)
        .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
        .AddKeyword("game")
        .SetGender(Gender.Male)
        .SetBirthday(new DateTime(1985, 1, 1))
        .TagForChildDirectedTreatment(false)
        .AddExtra("color_bg", "9B30FF")
        .Build();
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("Handle Interstitial Opened event received");
    }

    /// <summary>
    /// Not subscribed to any event above.
    /// </summary>
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("Handle Interstitial Closing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("Handle Interstitial Closed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
