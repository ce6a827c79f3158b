// Stand-in for the ad services: Unity Ads (UnityEngine.Advertisements) and the Heyzap SDK (HeyzapAds).
// They keep what they were started with and show no ads. The empty namespaces that the scripts name
// (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events) are held here too.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool allowPrecache, testMode, isInitialized;
		public static string gameId;

		public static bool isSupported
		{
			get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
		}

		public static void Initialize (string appId, bool testMode)
		{
			gameId = appId;
			Advertisement.testMode = testMode;
			isInitialized = true;
		}
	}
}

namespace UnityEngine.UI { class Placeholder { } }
namespace UnityEngine.EventSystems { class Placeholder { } }
namespace UnityEngine.Events { class Placeholder { } }

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static string publisherId;

	public static void start (string publisher_id, int options)
	{
		publisherId = publisher_id;
	}
}
