/*
 * Bridges the app's lifecycle to a Java plugin on Android. On wake it registers the plugin with
 * the current activity. Pressing Home, Escape or Menu asks the plugin to show an exit dialog.
 * Pausing or quitting stops its preloading, and resuming starts it again. Each handler looks up
 * the plugin class and the current activity afresh.
 */
using UnityEngine;

public class AndroidBackBtn : MonoBehaviour {
	/**
	 * アプリ起動時に1度だけ処理
	 */
	void Awake () {
		// AidPluginクラスを生成。
		AndroidJavaClass aid = new AndroidJavaClass("com.garvolio.aidplugin.AidPlugin");
		// 現在のアクティビティを取得
		AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The plugin's static calls take the running activity, which is read from UnityPlayer's
		// static currentActivity field.
		AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
		// aidプラグインを使うように指示。第2引数はタブを分ける際の識別子。
		aid.CallStatic("createAid", unityActivityObject ,"com.tmp.imokore");
	}
	/**
	 * 毎フレーム処理
	 */
	void Update () {
		// On Android the back key arrives in Unity as KeyCode.Escape, so this also covers the back
		// button. GetKeyDown is true only in the frame the key goes down, so holding a key shows
		// the dialog once.
		if (Input.GetKeyDown (KeyCode.Home) || Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Menu)) {
			
			AndroidJavaClass aid = new AndroidJavaClass("com.garvolio.aidplugin.AidPlugin");
			AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
			// 終了ダイアログを表示する
			aid.CallStatic("showExitDialog", unityActivityObject); 
		}
	}

	/**
	 * ポーズ時の処理
	 */
		void OnApplicationPause (bool pause) {
				// Unity passes true when the app goes to the background and false when it returns
				// to the foreground.
				if (pause) {
					AndroidJavaClass aid = new AndroidJavaClass("com.garvolio.aidplugin.AidPlugin");
					AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
					aid.CallStatic("stopPreloading", unityActivityObject);
				} else {
					AndroidJavaClass aid = new AndroidJavaClass("com.garvolio.aidplugin.AidPlugin");
					AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
					aid.CallStatic("startPreloading", unityActivityObject);
				}
		}
	/// <summary>
	/// Quitting stops preloading in the same way a pause does.
	/// </summary>
	private void OnApplicationQuit () {
		AndroidJavaClass aid = new AndroidJavaClass("com.garvolio.aidplugin.AidPlugin");
		AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
		aid.CallStatic("stopPreloading", unityActivityObject);
	}
}
