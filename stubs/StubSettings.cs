// Settings of the ad and sign-in SDK stand-ins (no real SDK has such a class): which networks have
// an ad (STUB_ADS, comma-separated: flurry, vungle, adcolony, tapjoy; none by default) and the
// Tapjoy currency balance (STUB_TAPJOY_BALANCE, 0 by default). Tests set the statics or call Reset.
using System;
using System.Collections.Generic;

public static class StubSettings {

	public static HashSet<string> Ads = ReadAds();
	public static int TapjoyBalance = ReadTapjoyBalance();

	/// <summary>
	/// Re-reads the environment and forgets Tapjoy's connection and Facebook's sign-in; event
	/// subscribers stay.
	/// </summary>
	public static void Reset()
	{
		Ads = ReadAds();
		TapjoyBalance = ReadTapjoyBalance();
		TapjoyUnity.Tapjoy.connected = false;
		FB.initialized = false;
		FB.loggedIn = false;
	}

	private static HashSet<string> ReadAds()
	{
		HashSet<string> ads = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		string setting = Environment.GetEnvironmentVariable("STUB_ADS") ?? string.Empty;
		foreach (string name in setting.Split(','))
		{
			if (name.Trim().Length > 0)
				ads.Add(name.Trim().ToLowerInvariant());
		}
		return ads;
	}

	private static int ReadTapjoyBalance()
	{
		int balance;
		return int.TryParse(Environment.GetEnvironmentVariable("STUB_TAPJOY_BALANCE"), out balance) ? balance : 0;
	}
}
