using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour {

	public string id = "YOUR_UNITY_ADS_GAME_ID";

	private bool once = true;

	// Use this for initialization
	void Start () {
		Advertisement.Initialize(id, false);
	}
	
	// Update is called once per frame
	void Update () {
				ShowInterstitialAd();
	}


	
	public void ShowInterstitialAd()
	{
		// Check if video is ready
		if (Advertisement.isReady())
		{
			// Update calls this every frame, so the flag limits Show to one call per instance.
			if(once){
				once = false;
				Advertisement.Show();
			}
		}
	}
}
