// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad stand-in. No ad is
// fetched; a loaded banner prints, and a loaded interstitial prints when it is shown and is closed at once.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static AdSize SmartBanner { get { return new AdSize(); } }
	}

	public enum AdPosition { Bottom }

	// A loaded banner shows at once, so loading it prints it.
	public class BannerView
	{
		string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { Console.WriteLine("Ad: banner " + adUnitId); }
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = true; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("Ad: interstitial " + adUnitId);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
