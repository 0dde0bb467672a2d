// Stand-in for the studio's ad manager (MyAdsManager): no ads are served. It only records whether the banner shows
// and how many interstitials were asked for.
public static class MyAdsManager
{
	public static bool BannerShown;
	public static int InterstitialsAsked;

	public static void ShowBanner() { BannerShown = true; }
	public static void HideBanner() { BannerShown = false; }
	public static void ShowInterStitial() { InterstitialsAsked++; }
}
