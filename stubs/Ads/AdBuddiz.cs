// Stand-in for the AdBuddiz SDK's AdBuddizBinding (with its RewardedVideo) and AdBuddizRewardedVideoManager's events:
// while AdsStandIn.AdsAvailable a fetch succeeds and the video plays at once to the end; the events fire on the next
// frame (didFail when no ad is available).
using System;
using UnityEngine;

public class AdBuddizBinding
{
	public static void SetAndroidPublisherKey(string publisherKey)
	{
	}

	public static void CacheAds()
	{
	}

	public static void ShowAd()
	{
		if (AdsStandIn.AdsAvailable) Console.WriteLine("[Ad] AdBuddiz interstitial shown and closed");
	}

	public class RewardedVideo
	{
		static bool fetched;

		static RewardedVideo()
		{
			Engine.OnReset += () => { fetched = false; };
		}

		public static void Fetch()
		{
			Engine.NextFrame(() =>
			{
				fetched = AdsStandIn.AdsAvailable;
				if (fetched) AdBuddizRewardedVideoManager.DidFetch();
				else AdBuddizRewardedVideoManager.DidFail("NO_MORE_AVAILABLE_ADS");
			});
		}

		public static bool IsReadyToShow()
		{
			return fetched && AdsStandIn.AdsAvailable;
		}

		public static void Show()
		{
			bool ready = IsReadyToShow();
			fetched = false;
			if (ready) Console.WriteLine("[Ad] AdBuddiz rewarded video played to the end");
			Engine.NextFrame(() =>
			{
				if (ready) AdBuddizRewardedVideoManager.DidComplete();
				else AdBuddizRewardedVideoManager.DidFail("NOT_READY");
			});
		}
	}
}

public static class AdBuddizRewardedVideoManager
{
	public static event Action didFetch;
	public static event Action didComplete;
	public static event Action didNotComplete;
	public static event Action<string> didFail;

	// A reset of the engine is a new run of the game: what it subscribed goes.
	static AdBuddizRewardedVideoManager()
	{
		Engine.OnReset += () =>
		{
			didFetch = null;
			didComplete = null;
			didNotComplete = null;
			didFail = null;
		};
	}

	internal static void DidFetch() { if (didFetch != null) didFetch(); }
	internal static void DidComplete() { if (didComplete != null) didComplete(); }
	internal static void DidFail(string error) { if (didFail != null) didFail(error); }
}
