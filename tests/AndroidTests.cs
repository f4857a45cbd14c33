/*
 * Checks the plugin calls recorded in Host.calls against text built from the class-name constants,
 * with the arguments joined as they print, so bools read True or False. Each test starts from a
 * cleared Host, runs a first frame where the calls made by Awake and Start matter, then clears the
 * record so that only what follows is compared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AndroidTests {
	/// <summary>
	/// What GetStatic's object prints for the current activity: the class name, a dot and the field
	/// name.
	/// </summary>
	const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";
	const string Aid = "com.garvolio.aidplugin.AidPlugin.";
	const string IMobile = "jp.co.imobile.android.unity.UnityPlugin.";
	const string Icon = "com.garvolio.imoblieiconplugin.IconController.";

	// The plugin calls made since the last clear, as the log prints them.
	static string[] Calls() => Host.calls.Select(c => c.className + "." + c.method + "(" + string.Join(", ", c.args) + ")").ToArray();

	[Fact]
	public void BackButtonSendsOneExitDialogAPressAndPreloadingFollowsPauseAndQuit() {
		var scene = new GameScene();
		Host.Frame(GameScene.Step);
		Assert.Contains(Aid + "createAid(" + Activity + ", com.tmp.imokore)", Calls());
		Host.calls.Clear();
		// Each key is held for five frames, but GetKeyDown fires only in the first, so the
		// expected list has one dialog per key.
		foreach (var key in new[] { "Escape", "Home", "Menu" }) scene.Command("key " + key + " 5");
		scene.Command("pause");
		scene.Command("resume");
		scene.Command("quit");
		var dialog = Aid + "showExitDialog(" + Activity + ")";
		Assert.Equal(new[] { dialog, dialog, dialog, Aid + "stopPreloading(" + Activity + ")", Aid + "startPreloading(" + Activity + ")", Aid + "stopPreloading(" + Activity + ")" }, Calls());
	}

	[Fact]
	public void IMobileViewsGetTheirOwnIdsWhichHideAndShowPassOn() {
		Host.Clear();
		int first = iMobile.createIMobileAdView_Android(11, 22, 33, 44);
		// ViewIdManagement's counter survives Host.Clear, so the test checks only that the two ids
		// differ.
		int second = iMobile.createIMobileAdView_Android(11, 22, 0, 0);
		Assert.NotEqual(first, second);
		Assert.Equal(-1, iMobile.createIMobileAdView_iOS(1, 11, 22, 0, 0, false));
		iMobile.hideIMobileAdView(first);
		iMobile.showIMobileAdView(first);
		Assert.Equal(new[] {
			IMobile + "createImobileAdView(" + Activity + ", 11, 22, " + first + ", 33, 44)",
			IMobile + "createImobileAdView(" + Activity + ", 11, 22, " + second + ", 0, 0)",
			IMobile + "hideImobileAdView(" + Activity + ", " + first + ")",
			IMobile + "showImobileAdView(" + Activity + ", " + first + ")" }, Calls());
	}

	[Fact]
	public void IconControllerPassesEveryLayoutValueAndIconViewOneIsHiddenAtWake() {
		new GameScene();
		Host.Frame(GameScene.Step);
		Assert.Contains(Icon + "enableAdIcon(" + Activity + ", 1, False)", Calls());
		Host.calls.Clear();
		ImobileIconController.createAdIcon(5, 4, 320, 10, 20, 30, 57, 8, true);
		ImobileIconController.setIconViewEnabled(5, true);
		// The icon call puts two zeros before the passed values and a False after them.
		Assert.Equal(new[] {
			Icon + "createAdIcon(" + Activity + ", 0, 0, 5, 4, 320, 10, 20, 30, 57, 8, True, False)",
			Icon + "enableAdIcon(" + Activity + ", 5, True)" }, Calls());
	}
}
