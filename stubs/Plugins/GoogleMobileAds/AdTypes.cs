// Stand-in for the Google Mobile Ads plug-in's types that src/GoogleMobileAds names.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
