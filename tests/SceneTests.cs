/*
 * Builds a GameScene per test and checks what the player sees and hears. Tests either run frames
 * through Host.Frame with GameScene.Step, advance time with Wait, or send text commands. They then
 * read material, texture and clip names and active flags off scene objects, and inspect calls
 * recorded in Host.calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests {
	[Fact]
	public void SceneWakesAndCountsDown() {
		var scene = new GameScene();
		Host.Frame(GameScene.Step);
		Assert.Equal(1, GameinfoScript.getStage());
		Assert.Equal(0, GameinfoScript.getScore());
		Assert.Equal("bgm1", scene.mainCamera.audio.clip.name);
		Assert.True(scene.mainCamera.audio.isPlaying);
		Assert.Equal("back_01_serifu", scene.bgPlane.renderer.material.mainTexture.name);
		Assert.Contains(Host.calls, c => c.method == "enableAdIcon" && (int)c.args[1] == 1234567899 && !(bool)c.args[2]);
		var countdown = scene.countDown.transform.FindChild("countdown").gameObject;
		// Waits add up, so count2 shows at 1.5 seconds, count1 at 2.5, and at 3.5 the countdown
		// hides and countStart appears.
		scene.Wait(1.5f);
		Assert.Equal("count2", countdown.renderer.material.name);
		scene.Wait(1);
		Assert.Equal("count1", countdown.renderer.material.name);
		scene.Wait(1);
		Assert.False(countdown.active);
		Assert.True(scene.countDown.transform.FindChild("countStart").gameObject.active);
	}

	[Fact]
	public void TwoByThreeScreenShowsBgPlane4s() {
		// 640 by 960 is a 2:3 screen, which gets bgPlane4s instead of bgPlane.
		var scene = new GameScene(640, 960);
		Host.Frame(GameScene.Step);
		Assert.False(scene.bgPlane.active);
		Assert.True(scene.bgPlane4s.active);
	}

	[Fact]
	public void DynamicNumberShowsDigitsLeftToRightAndChangesThemInPlace() {
		new GameScene();
		var number = new DynamicNumber(new Vector3(1, 1, 0.8f), new Vector3(0.021f, 1, 0.029f), new Vector3(0, 180, 0), Color.white, "score");
		number.dispDynamicNumber(472);
		var digits = GameObject.FindGameObjectsWithTag("score").OrderBy(d => d.transform.position.x).ToArray();
		Assert.Equal(new[] { "number4", "number7", "number2" }, digits.Select(d => d.renderer.material.name));
		// Digits sit 0.21 apart and end at the given x of 1, so 472 takes 0.58, 0.79 and 1.
		Assert.Equal(new[] { 0.58f, 0.79f, 1f }, digits.Select(d => (float)System.Math.Round(d.transform.position.x, 4)));
		Assert.All(digits, d => Assert.Equal(0.021f, d.transform.localScale.x));
		number.dispDynamicNumber(473);
		var after = GameObject.FindGameObjectsWithTag("score").OrderBy(d => d.transform.position.x).ToArray();
		// Going from 472 to 473 keeps the same three objects and swaps only the last material.
		Assert.Equal(digits, after);
		Assert.Equal(new[] { "number4", "number7", "number3" }, after.Select(d => d.renderer.material.name));
		number.dynamicNumberAllDestroy("score");
		// A frame runs before the check, so removal is only expected after it.
		Host.Frame(GameScene.Step);
		Assert.Empty(GameObject.FindGameObjectsWithTag("score"));
		number.dispDynamicNumber(5);
		Assert.Equal("number5", Assert.Single(GameObject.FindGameObjectsWithTag("score")).renderer.material.name);
	}

	[Fact]
	public void InfoPagesOneToThreeSwapTheBoardMaterial() {
		var scene = new GameScene();
		// Page 4 leaves info3 on the board, since only pages 1 to 3 change it.
		foreach (var (page, material) in new[] { (1, "info1"), (2, "info2"), (3, "info3"), (4, "info3") }) {
			scene.Command("page " + page);
			Assert.Equal(material, scene.infoBoard.renderer.material.name);
		}
	}
}
