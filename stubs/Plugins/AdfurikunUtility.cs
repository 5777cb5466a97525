// Stand-in for the Adfurikun ads plug-in: ad services are not rebuilt, so the wall ad is printed.
using System;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public void showWallAd(GameObject caller)
	{
		Console.WriteLine("ad: wall ad shown");
	}
}
