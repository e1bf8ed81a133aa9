// Stand-in for the interstitial ad service, not the service: no ad is fetched or shown, a loaded
// one is only logged when shown, and then used up.
using UnityEngine;

public class AD : MonoBehaviour {
	public bool loaded;

	public void RequestInterstitial () {
		loaded = true;
	}

	public void ShowInterstitial () {
		if (loaded) {
			loaded = false;
			Debug.Log ("Ad: interstitial shown");
		}
	}
}
