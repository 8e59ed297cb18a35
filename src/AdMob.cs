/*
 * Keeps one interstitial and one bottom smart banner for the game: Awake creates and loads both,
 * and closing the interstitial requests a fresh ad so the next Show has one ready.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMob : MonoSingleton<AdMob>
{
   

    private BannerView bannerView;	
    private InterstitialAd interstitial;

   	string interstitialID = "ca-app-pub-0000000000000000/0000000000";
	string BannerID = "ca-app-pub-0000000000000000/1111111111"; 

    public void EventAdClose( System.Object sender, EventArgs args )
    {
        print( "event ad close!" );

        AdRequest.Builder _builder = new AdRequest.Builder();
		AdRequest _request = _builder.Build();

        interstitial.LoadAd( _request );

    }
	// Use this for initialization
	void Awake ()
    {
       interstitial = new InterstitialAd(interstitialID );

       // Without this handler the interstitial would stay spent after its first showing.
       interstitial.OnAdClosed += new EventHandler<EventArgs>( EventAdClose );

       bannerView = new BannerView(BannerID, AdSize.SmartBanner, AdPosition.Bottom);
        
	       
       AdRequest.Builder _builder = new AdRequest.Builder(); 
	   AdRequest _request =  _builder.Build();
	
	   interstitial.LoadAd( _request );
	   bannerView.LoadAd( _request );
	    
	}
	
	public void ShowInterstitialAD( )
	{
		interstitial.Show();
	}
	
	public void ShowInterstitialPlayCout( ref int count )
	{
	 
		// The integer Range excludes 8, so the threshold is 4 to 7; a count of 8 or more always
		// shows the ad and resets it, while a count of 5 shows only when 4 is drawn.
		int rand_count = UnityEngine.Random.Range( 4,8 );

		if( count > rand_count )
		{
			ShowInterstitialAD( );
			count = 0;
		}
	}
}
