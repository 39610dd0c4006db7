// Stand-in for the Heyzap SDK's HeyzapAds, HZIncentivizedAd and HZInterstitialAd: an ad is available while
// AdsStandIn.AdsAvailable, Show plays it at once and its display listener hears the outcome on the next frame.
using System;
using UnityEngine;

namespace Heyzap
{
	public class HeyzapAds
	{
		public static void Start(string publisherId, int options)
		{
		}
	}

	public class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;

		static HZIncentivizedAd()
		{
			Engine.OnReset += () => { listener = null; };
		}

		public static void Fetch()
		{
		}

		public static bool IsAvailable()
		{
			return AdsStandIn.AdsAvailable;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Show()
		{
			bool available = IsAvailable();
			if (available) Console.WriteLine("[Ad] Heyzap rewarded video played to the end");
			Engine.NextFrame(() =>
			{
				if (listener == null) return;
				if (!available)
				{
					listener("failed", "default");
					return;
				}
				listener("show", "default");
				listener("incentivized_result_complete", "default");
				listener("hide", "default");
			});
		}
	}

	public class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;

		static HZInterstitialAd()
		{
			Engine.OnReset += () => { listener = null; };
		}

		public static void Fetch()
		{
		}

		public static bool IsAvailable()
		{
			return AdsStandIn.AdsAvailable;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Show()
		{
			bool available = IsAvailable();
			if (available) Console.WriteLine("[Ad] Heyzap interstitial shown and closed");
			Engine.NextFrame(() =>
			{
				if (listener == null) return;
				if (!available)
				{
					listener("failed", "default");
					return;
				}
				listener("show", "default");
				listener("hide", "default");
			});
		}
	}
}
