// Stand-in for the AdMob ads plug-in, which can't be had here: no ad is ever loaded.
public static class AdMob {
	public static bool IsInterstitialReady()
	{
		return false;
	}

	public static void ShowInterstitial() {}
}
