/*
 * Shows an AdMob interstitial whenever Update sees that the loaded level index has changed.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

	private int currentLevel;

	public Ads unity;
	public AdMobController adMob;

	public bool isFree;
	
	// Update is called once per frame
	void Update () {
		// currentLevel starts at 0, so no ad shows while level 0 is the first level loaded.
		if (Application.loadedLevel != currentLevel) {
			currentLevel = Application.loadedLevel;
			ShowAds();
		}

	}

	public void ShowAds() {
		adMob.ShowInterstitialAd();
	}
	
}
