// Stand-in for the Mobile Ads plug-in (not the plug-in itself): no ad server is reached. BannerView
// and InterstitialAd hand their calls to one client, which loads a blank ad and shows it when asked,
// keeping both in Engine.asked. See README.
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		readonly string name;

		AdSize(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly IGoogleMobileAdsBannerClient client = new AdClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
	}

	public class InterstitialAd
	{
		readonly IGoogleMobileAdsInterstitialClient client = new AdClient();

		public InterstitialAd(string adUnitId)
		{
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
	}
}

namespace GoogleMobileAds.Common
{
	internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		string ad;
		bool loaded;

		public void CreateBannerView(string adUnitId, Api.AdSize adSize, Api.AdPosition position)
		{
			ad = "banner " + adSize + " at " + position + " (" + adUnitId + ")";
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			ad = "interstitial (" + adUnitId + ")";
		}

		/// <summary>A banner shows once loaded; an interstitial waits to be shown.</summary>
		public void LoadAd(Api.AdRequest request)
		{
			loaded = true;
			Engine.asked.Add("Ad " + ad + " loaded");
			if (ad.StartsWith("banner")) ShowBannerView();
		}

		public bool IsLoaded() { return loaded; }

		public void ShowBannerView() { Show(); }
		public void ShowInterstitial() { Show(); }

		void Show()
		{
			if (loaded) Engine.asked.Add("Ad " + ad + " shown");
		}

		public void HideBannerView() { Engine.asked.Add("Ad " + ad + " hidden"); }

		public void DestroyBannerView() { DestroyInterstitial(); }

		public void DestroyInterstitial()
		{
			loaded = false;
			Engine.asked.Add("Ad " + ad + " destroyed");
		}
	}
}
