// Stand-in for the AdMob Unity plugin's admob namespace (Admob, AdSize, AdPosition): banners only say so; an
// interstitial is ready while AdsStandIn.AdsAvailable and shows at once.
using System;

namespace admob
{
	public class Admob
	{
		static Admob instance;

		public static Admob Instance()
		{
			if (instance == null) instance = new Admob();
			return instance;
		}

		public void initAdmob(string bannerId, string interstitialId)
		{
		}

		public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
		{
			Console.WriteLine("[Ad] AdMob banner " + instanceName + " (" + size.Name + ") shown");
		}

		public void removeBanner(string instanceName)
		{
			Console.WriteLine("[Ad] AdMob banner " + instanceName + " removed");
		}

		public void loadInterstitial()
		{
		}

		public bool isInterstitialReady()
		{
			return AdsStandIn.AdsAvailable;
		}

		public void showInterstitial()
		{
			if (AdsStandIn.AdsAvailable) Console.WriteLine("[Ad] AdMob interstitial shown and closed");
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		public static readonly AdSize Leaderboard = new AdSize("Leaderboard");

		internal readonly string Name;

		AdSize(string name)
		{
			Name = name;
		}
	}

	public class AdPosition
	{
		public static int BOTTOM_CENTER = 0;
	}
}
