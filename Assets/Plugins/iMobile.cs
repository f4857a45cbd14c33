/*
 * Creates, hides and shows ad views on Android by calling a Java plugin class through Unity's JNI
 * bridge. A create call takes an id from ViewIdManagement, hands it to the plugin with the current
 * activity, and returns it for later hide and show calls.
 */
using UnityEngine;

public class iMobile : MonoBehaviour 
{	
	private static AndroidJavaClass plugin = new AndroidJavaClass("jp.co.imobile.android.unity.UnityPlugin");
	private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	/// <summary>
	/// Static initializers run in textual order, so unityPlayer must be declared above this line
	/// before currentActivity can be read from it.
	/// </summary>
	private static AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	
	/// <summary>
	/// Takes an id from ViewIdManagement, then returns -1 in its place and makes no native call.
	/// </summary>
	public static int createIMobileAdView_iOS(int partnerId , int mediaId , int spotId , float adViewPositionLeft , float adViewPositionTop , bool testMode)
	{
		int adViewId = ViewIdManagement.createViewId();
		adViewId = -1;
		Debug.Log("[iMobile plugin Debug] Create adViewId complate adViewId:" + adViewId);

		return adViewId;
	}
	
	public static int createIMobileAdView_Android(int mediaId , int spotId , int adViewPositionLeft , int adViewPositionTop)
	{
		int adViewId = ViewIdManagement.createViewId();

		plugin.CallStatic("createImobileAdView" , activity , mediaId , spotId , adViewId , adViewPositionLeft , adViewPositionTop);
		Debug.Log("[iMobile plugin Debug] Android-SDK adView called");
		Debug.Log("[iMobile plugin Debug] Create adViewId complate adViewId:" + adViewId);
		
		return adViewId;
	}
	
	public static void hideIMobileAdView(int adViewId)
	{
		plugin.CallStatic("hideImobileAdView" , activity , adViewId);
		Debug.Log("[iMobile plugin Debug] Android-SDK adView called");
		Debug.Log("[iMobile plugin Debug] Stop adViewId complate adViewId:" + adViewId);
	}
	
	/// <summary>
	/// Passes the same id given to hideIMobileAdView to bring that view back.
	/// </summary>
	public static void showIMobileAdView(int adViewId)
	{
		plugin.CallStatic("showImobileAdView" , activity , adViewId);
		Debug.Log("[iMobile plugin Debug] Android-SDK adView called");
		Debug.Log("[iMobile plugin Debug] Restart adViewId complate adViewId:" + adViewId);
	}
	
}
