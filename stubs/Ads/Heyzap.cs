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

		// An ad plays at once; its listener hears "show", the result (a rewarded video's completion) and "hide" on the
		// next frame, or "failed" when none is available.
		internal static void Play(bool available, string shown, Action<string, string> hear, string result)
		{
			if (available) Console.WriteLine("[Ad] Heyzap " + shown);
			Engine.NextFrame(() =>
			{
				if (!available)
				{
					hear("failed", "default");
					return;
				}
				hear("show", "default");
				if (result != null) hear(result, "default");
				hear("hide", "default");
			});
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
			HeyzapAds.Play(IsAvailable(), "rewarded video played to the end", (state, tag) => listener?.Invoke(state, tag), "incentivized_result_complete");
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
			HeyzapAds.Play(IsAvailable(), "interstitial shown and closed", (state, tag) => listener?.Invoke(state, tag), null);
		}
	}
}
