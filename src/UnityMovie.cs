/*
 * Creates one Unity Ads instance that is kept across scene loads, initializes the service once,
 * and shows a video in one zone when asked.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityMovie : MonoSingleton<UnityMovie> {


    string strAccountID = "YOUR_UNITY_ADS_GAME_ID";
    string strZoneID = "defaultZone";
    

	void Awake () 
    {
        DontDestroyOnLoad(this);

        // The check before Initialize keeps a second instance from initializing the service again.
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(strAccountID, false);
	}

    public void ShowMovieAd()
    {
        // With no network, or when no ad is ready, the call returns and no ad is shown.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        Debug.Log(Advertisement.IsReady());

        if(Advertisement.IsReady())
        {
            ShowOptions ops = new ShowOptions();
            ops.resultCallback = HandleShowResult;
            Advertisement.Show(strZoneID, ops);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        // Finished, skipped and failed results all take no action.
        switch(result)
        {
            case ShowResult.Finished:
                break;


            case ShowResult.Skipped:
                break;


            case ShowResult.Failed:
                break;
        }
    }
}
