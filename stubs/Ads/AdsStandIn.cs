// The ad networks' stand-ins' own switch (not an SDK name): while AdsAvailable is true every network has an ad ready,
// which plays at once and reports it completed; a test turns it off to reach the game's no-ad path.
public static class AdsStandIn
{
	public static bool AdsAvailable = true;
}
