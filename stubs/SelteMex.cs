// Stand-in for the ad SDK behind SelteMex and TenlogixAds: there is no ad server to reach, so the
// network handler's request always fails, and the cross-promotion icon has no address.
using UnityEngine;

namespace SelteMex
{
	/// <summary>
	/// Gets the result of a NetworkHandler's request.
	/// </summary>
	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
	{
		public abstract void NetworkCallSuccess(string data);
		public abstract void NetworkCallFailure(string errorMsg);
	}

	public class NetworkHandler
	{
		readonly GSSNetworkHandlerDelegate handlerDelegate;

		public NetworkHandler(GSSNetworkHandlerDelegate handlerDelegate) { this.handlerDelegate = handlerDelegate; }

		public void SendRequest() { handlerDelegate.NetworkCallFailure("no ad server to reach"); }
	}

	public static class TenlogixAds
	{
		public const int ScreenOrientation_Landscape = 0;
		public static bool tenlogixAdsSdk_initialized;

		public static void setConfig(bool testMode, string packageName, string appName, string version, NetworkHandler handler, int orientation)
		{
			tenlogixAdsSdk_initialized = true;
			Debug.Log("TenlogixAds setConfig " + packageName + " " + version);
			handler.SendRequest();
		}

		public static void init(string data) { Debug.Log("TenlogixAds init " + (data ?? "null")); }
	}

	/// <summary>
	/// The cross-promotion icon; miniicon_url is the address the ad service would give.
	/// </summary>
	public class MiniADdIcon_script : MonoBehaviour
	{
		public static string miniicon_url;
	}
}
