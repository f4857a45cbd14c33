/*
 * Provides static wrappers around a Java icon-ad controller. Each call looks up the controller
 * class and the current activity, then calls one static method. createAdIcon passes the publisher
 * and media ids and the layout values in order, followed by a final false. setIconViewEnabled
 * shows or hides the icon view with the given id.
 */
using UnityEngine;

public class ImobileIconController : MonoBehaviour {
	//i-mobile パブリッシャーID・メディアID
	private const int publisherId = 0;
	private const int mediaId = 0;

	public static void createAdIcon(int adIconViewId, int iconNumber, int adLayoutWidth, int marginTop, int marginLeft, int marginRight, int iconSize, int iconSpace, bool titleEnable) {
		//コントローラ生成
		AndroidJavaClass pluginObject = new AndroidJavaClass("com.garvolio.imoblieiconplugin.IconController");
		AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
		pluginObject.CallStatic("createAdIcon", unityActivityObject, publisherId, mediaId, adIconViewId,iconNumber, adLayoutWidth, marginTop, marginLeft, marginRight, iconSize, iconSpace, titleEnable, false);
	}
	public static void setIconViewEnabled(int viewId, bool enable) {
		//コントローラ生成
		AndroidJavaClass pluginObject = new AndroidJavaClass("com.garvolio.imoblieiconplugin.IconController");
		AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
		pluginObject.CallStatic("enableAdIcon", unityActivityObject, viewId, enable);
	}
}
