using UnityEngine;

public class BannerControl : MonoBehaviour {

    public bool showBanner;
    public bool hideBanner;
    public bool showInterstitial;

	// Use this for initialization
	void Start () {
        // The flags are read only at Start, and each set flag runs in this order.
        if (showBanner) GameManager.ShowBanner();
        if (hideBanner) GameManager.HideBanner();
        if (showInterstitial) GameManager.ShowInterStitial();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
