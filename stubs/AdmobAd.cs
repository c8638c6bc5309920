// Stand-in for the AdMob ads plug-in: no network, an interstitial is shown on the console.
using UnityEngine;

public class AdmobAd {

	static AdmobAd one;
	bool ready;

	public static AdmobAd Instance () {
		if (one == null) {
			one = new AdmobAd ();
		}
		return one;
	}

	public void LoadInterstitialAd (bool option) {
		ready = true;
	}

	public void ShowInterstitialAd () {
		Debug.Log (ready ? "Ad: interstitial shown" : "Ad: no interstitial ready");
		ready = false;
	}
}
