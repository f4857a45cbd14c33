/*
 * Plays whole games through GameScene and checks score, stage, targets, textures, sounds, prefs
 * and plugin calls after each step. Started waits past the countdown so that the first round
 * stands, and Round taps every standing target in tag order. All times go through Wait, so they
 * are counts of 0.02-second frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	static GameScene Started() {
		var scene = new GameScene();
		// 205 frames, after which three targets stand.
		scene.Wait(4.1f);
		return scene;
	}

	// Taps the round's targets in order, each a pace after the one before, then lets the next round come.
	static void Round(GameScene scene, float pace = 0) {
		// The list is taken once, before any tap, in tag order from 1 to 10.
		foreach (var target in scene.Targets()) {
			scene.Wait(pace);
			scene.Tap(target.tag);
		}
		scene.Wait(GameScene.Step);
	}

	static string NumberStage(GameObject target) => target.transform.FindChild("numberStage").gameObject.renderer.material.name;

	static string Texture(GameObject plane) => plane.renderer.material.mainTexture.name;

	/// <summary>
	/// played holds the clips of Play and PlayOneShot alike, in order.
	/// </summary>
	static string LastPlayed(GameScene scene) => scene.mainCamera.audio.played.Last().name;

	[Fact]
	public void CountdownEndsWithThreeTargetsOnThreeSpotsTheFirstHighlighted() {
		var scene = Started();
		var targets = scene.Targets();
		Assert.Equal(new[] { "1", "2", "3" }, targets.Select(t => t.tag));
		// Three distinct (x, z) pairs means no two targets share a spot.
		Assert.Equal(3, targets.Select(t => (t.transform.position.x, t.transform.position.z)).Distinct().Count());
		Assert.Equal(new[] { "targetNumberStage", "numberStage", "numberStage" }, targets.Select(NumberStage));
	}

	[Fact]
	public void TappingTheHighlightedTargetScoresAndMovesTheHighlight() {
		var scene = Started();
		var first = scene.Targets()[0];
		scene.Tap("1");
		Assert.Equal(1, GameinfoScript.getScore());
		Assert.Equal("number1", GameObject.FindGameObjectsWithTag("dynamicNumber").Single().renderer.material.name);
		Assert.Equal("targetNumberStage", NumberStage(scene.Targets()[0]));
		Assert.Equal("hit", LastPlayed(scene));
		Assert.True(first.transform.FindChild("gion").gameObject.active);
		Assert.StartsWith("stand01_on_", first.transform.FindChild("stand").gameObject.renderer.material.mainTexture.name);
		// 16 frames; after them the tapped target is no longer among the objects tagged 1.
		scene.Wait(0.32f);
		Assert.DoesNotContain(first, GameObject.FindGameObjectsWithTag("1"));
		// With the sound setting at 1, the next hit must add nothing to the played list.
		PlayerPrefs.SetInt("sound", 1);
		int sounds = scene.mainCamera.audio.played.Count;
		scene.Tap("2");
		Assert.Equal(2, GameinfoScript.getScore());
		Assert.Equal(sounds, scene.mainCamera.audio.played.Count);
	}

	[Fact]
	public void WrongNumberShowsTheMissPlaneAndIgnoresTapsUntilItHides() {
		var scene = Started();
		scene.Tap("2");
		Assert.True(scene.missPlane.active);
		scene.Tap("1");
		Assert.Equal(0, GameinfoScript.getScore());
		scene.Wait(0.2f);
		Assert.False(scene.missPlane.active);
		scene.Tap("1");
		Assert.Equal(1, GameinfoScript.getScore());
	}

	[Fact]
	public void RoundsAtASteadyPaceKeepTheGameGoingAndTheFifthHasFourTargets() {
		var scene = Started();
		// Each round at a 1-second pace takes 3.02 seconds, and the splash staying off shows that
		// the meter never emptied.
		for (int round = 0; round < 4; round++) {
			Assert.Equal(3, scene.Targets().Length);
			Round(scene, 1);
		}
		Assert.False(scene.splash.active);
		Assert.Equal(4, scene.Targets().Length);
	}

	[Fact]
	public void FifthRoundBringsTheCutInThenRapidTapModeWithAFullMeter() {
		var scene = Started();
		for (int round = 0; round < 4; round++) Round(scene);
		Round(scene, 1);
		Assert.Equal("back1_renda", Texture(scene.bgPlane));
		Assert.Equal("cutinAnimation01", scene.cutinObj.animation.played.Single());
		Assert.Equal("cutin", LastPlayed(scene));
		Assert.Equal(("setVisibility", false), (Host.calls.Last().method, (bool)Host.calls.Last().args[1]));
		Assert.Empty(scene.Targets());
		scene.Wait(2.3f);
		Assert.True(scene.rendaObjAndroid.active);
		scene.Wait(9);
		Assert.False(scene.splash.active);
		for (int tap = 1; tap <= 5; tap++) {
			scene.Tap("renda");
			// Four rounds of three targets and one of four give 16 points before the button, and
			// each rapid tap adds one.
			Assert.Equal(16 + tap, GameinfoScript.getScore());
		}
		Assert.Equal(new[] { "2", "3", "4" }, scene.Targets().Select(t => t.tag));
		scene.Wait(10.1f);
		Assert.Equal("bad_4s", Texture(scene.splash));
	}

	[Fact]
	public void FiftyPointsClearTheStageAndTheSplashTapStartsStageTwo() {
		var scene = Started();
		for (int round = 0; round < 5; round++) Round(scene);
		scene.Wait(2.4f);
		// The 16 points from the rounds plus 34 taps make the 50 that clear the stage.
		for (int tap = 0; tap < 34; tap++) scene.Tap("renda");
		Assert.Equal(2, GameinfoScript.getStage());
		Assert.Equal(1, PlayerPrefs.GetInt("colkey1"));
		Assert.Equal(110, PlayerPrefs.GetInt("nextStageNumber"));
		Assert.False(scene.rendaObjAndroid.active);
		Assert.Equal("back_02_serifu", Texture(scene.bgPlane));
		Assert.Equal("back1_win", Texture(scene.splash));
		Assert.Equal("win", LastPlayed(scene));
		Assert.False(scene.mainCamera.audio.isPlaying);
		Assert.Empty(scene.Targets());
		// The splash turns to taptonextstage within 3 seconds and still shows it 10 seconds later,
		// so it waits for a tap.
		scene.Wait(3);
		Assert.Equal("taptonextstage", Texture(scene.splash));
		scene.Wait(10);
		Assert.Equal("taptonextstage", Texture(scene.splash));
		scene.Tap("splash");
		Assert.False(scene.splash.active);
		// The last plugin call now carries true as its second argument.
		Assert.True((bool)Host.calls.Last().args[1]);
		Assert.Equal("bgm2", scene.mainCamera.audio.clip.name);
		Assert.True(scene.mainCamera.audio.isPlaying);
		// Another countdown's worth of frames, after which the targets show stage two's stand.
		scene.Wait(4.1f);
		Assert.Equal("stand2", scene.Targets()[0].transform.FindChild("stand").gameObject.renderer.material.name);
		scene.Wait(10);
		Assert.Equal("bad_4s", Texture(scene.splash));
	}

	[Fact]
	public void AnEmptyMeterEndsTheGameWithNoTargetLeft() {
		var scene = Started();
		scene.Tap("1");
		// 500 frames with no further tap.
		scene.Wait(10);
		Assert.Equal("bad_4s", Texture(scene.splash));
		Assert.True(scene.splash.active);
		Assert.Equal("lose", LastPlayed(scene));
		Assert.False(scene.mainCamera.audio.isPlaying);
		Assert.Empty(scene.Targets());
		// The score scene loads between 2.2 and 2.5 seconds after the game ends.
		scene.Wait(2.2f);
		Assert.Null(Application.loadedLevelName);
		scene.Wait(0.3f);
		Assert.Equal("ScoreScene", Application.loadedLevelName);
	}
}
