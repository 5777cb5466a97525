// Stand-in for the SocialConnector plug-in: a post is printed, not sent.
using System;

public static class SocialConnector
{
	public enum ServiceType { Twitter, LINE }

	public static void PostMessage(ServiceType type, string message, string url, string imagePath)
	{
		Console.WriteLine("post (" + type + "): " + message + " " + url + " " + imagePath);
	}
}
