// Stand-in for the i-mobile ads plug-in: ad services are not rebuilt, so this prints what would be
// shown or hidden; show returns a new view id.
using System;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Banner }

	public enum AdAlignPosition { Center }

	public enum AdValignPosition { Bottom }

	static int lastViewId = 100;

	public static void registerInline(string publisherId, string mediaId, string spotId)
	{
		Console.WriteLine("ad: register " + spotId);
	}

	public static void start(string spotId)
	{
		Console.WriteLine("ad: start " + spotId);
	}

	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, IMobileIconParams param)
	{
		lastViewId++;
		Console.WriteLine("ad: show " + type + " " + spotId + " view " + lastViewId);
		return lastViewId;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		Console.WriteLine("ad: view " + adViewId + (visible ? " shown" : " hidden"));
	}
}

public class IMobileIconParams
{
	public int iconNumber;
}
