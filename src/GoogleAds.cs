using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAds : MonoBehaviour {
	
	private BannerView bannerView;

	
	private void RequestBanner() {
		// Smart banner fills the screen width at the top; the request is sent once, at Start.
		bannerView = new BannerView(
			"YOUR_AD_UNIT_ID",
			AdSize.SmartBanner, AdPosition.Top);
		
		AdRequest request = new AdRequest.Builder()
			
			.Build();

			bannerView.LoadAd(request);

	}
	// Use this for initialization
	void Start () {
		RequestBanner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
