// Stand-in for the ad service's plug-in, which no registry serves: it shows no ad and only says
// that one was asked for.
using System;

public class VungleAd {
	static VungleAd instance = new VungleAd();

	public static VungleAd Instance() {
		return instance;
	}

	public void PlayInterstitialAd() {
		Console.WriteLine("VungleAd: an interstitial was asked for; no ad is shown here");
	}
}
