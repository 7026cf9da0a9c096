// Stand-in for AdsManager, the ad networks' interstitials, which are not rebuilt: each call records
// the network asked for in Engine.Recorded, in order, writes a console line and shows nothing.
using UnityEngine;

public static class AdsManager {
	public static void ShowAdMobInterstitial() { Engine.Record("Ad AdMob"); }
	public static void ShowChartboostInterstitial() { Engine.Record("Ad Chartboost"); }
	public static void ShowHeyzapInterstitial() { Engine.Record("Ad Heyzap"); }
	public static void ShowLeadboltInterstitial() { Engine.Record("Ad Leadbolt"); }
}
