// Stand-in for the ad service, not the service: it shows no ad; it logs and counts each request.
using UnityEngine;

public class Monetizer
{
    private static Monetizer instance;
    public int interstitialsRequested;

    public static Monetizer Instance()
    {
        if (instance == null) instance = new Monetizer();
        return instance;
    }

    public void ShowInterstitial()
    {
        interstitialsRequested++;
        Debug.Log("Monetizer stand-in: interstitial requested, none shown");
    }
}
