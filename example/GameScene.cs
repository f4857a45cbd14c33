// The engine's part, played by this example (a stand-in, not Unity): it builds the game scene as the
// scripts expect it, since scenes are not written as files, and runs its frames on commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's objects in Host's shared world and wires them to their behaviours, then drives
/// them: Wait, Tap and Command each advance Host.Frame, and State reads the result back as one
/// line.
/// </summary>
public class GameScene {
	/// <summary>
	/// Length of every frame this class runs, in seconds: Wait(1) runs 50 frames.
	/// </summary>
	public const float Step = 0.02f;
	public readonly GameObject mainCamera, bgPlane, bgPlane4s, missPlane, rendaObj, rendaObjAndroid, cutinStage, cutinObj, splash, countDown, backBtn, infoBoard;

	/// <summary>
	/// Host.Clear wipes the world, prefabs, PlayerPrefs and time, so building a scene discards any
	/// earlier one; the screen size is set before the first frame runs any Start.
	/// </summary>
	public GameScene(int width = 640, int height = 1136) {
		Host.Clear();
		Screen.width = width;
		Screen.height = height;
		// The camera gets no renderer; the MainCamera tag is what Camera.main searches for, and
		// its AudioSource is the one State reports as bgm.
		mainCamera = Make("MainCamera", null, 0, 10, 0, false);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AudioSource>();
		bgPlane = Make("bgPlane", null, 0, 0, -2);
		bgPlane.AddComponent<CommentScript>();
		bgPlane4s = Make("bgPlane4s", null, 0, 0, -2);
		// active only sets the object's own flag; Frame, Find and Raycast go by activeInHierarchy,
		// which also needs every parent active.
		bgPlane4s.active = false;
		missPlane = Make("missplane", null, 0, 3, -2);
		missPlane.active = false;
		rendaObj = Button("rendaObj");
		rendaObjAndroid = Button("rendaObjAndroid");
		cutinStage = Make("cutinStage", null, 0, 4, -2, false);
		Make("cutin", cutinStage.transform, 0, 4, -2);
		cutinStage.active = false;
		cutinObj = Make("cutinObj", null, 0, 4, -2);
		cutinObj.AddComponent<Animation>();
		splash = Make("specialSplash", null, 0, 5, -2);
		Collide(splash, 6, 8);
		splash.active = false;

		// The behaviours share the camera object, so a SendMessage from any of them reaches all of
		// them, and it throws when none declares the method.
		var gameMaster = mainCamera.AddComponent<GameMaster>();
		gameMaster.missplane = missPlane;
		gameMaster.bgplane4s = bgPlane4s;
		gameMaster.bgplane = bgPlane;
		gameMaster.rendaObj = rendaObj;
		gameMaster.rendaObjAndroid = rendaObjAndroid;
		gameMaster.bgmClip = Resources.Load("audio/bgm1") as AudioClip;
		gameMaster.audioClipHit = new AudioClip { name = "hit" };
		var cutInEffect = mainCamera.AddComponent<CutInEffect>();
		cutInEffect.cutinStage = cutinStage;
		cutInEffect.cutinObj = cutinObj;
		cutInEffect.specialSplash = splash;
		cutInEffect.bgplane = bgPlane;
		cutInEffect.audioClip = new AudioClip { name = "cutin" };
		cutInEffect.WinClip = new AudioClip { name = "win" };
		var finishGame = mainCamera.AddComponent<FinishGame>();
		finishGame.specialSplash = splash;
		finishGame.audioLoseshot = new AudioClip { name = "lose" };
		mainCamera.AddComponent<LifeMeterScript>();

		countDown = CountDown();
		backBtn = Make("backBtn", null, 0, 0, 0, false);
		backBtn.AddComponent<AndroidBackBtn>();
		backBtn.AddComponent<ImobileIconFalse>();
		infoBoard = Make("info", null, 0, 0, 3);
		var pages = infoBoard.AddComponent<backChange>();
		pages.info1 = new Material { name = "info1" };
		pages.info2 = new Material { name = "info2" };
		pages.info3 = new Material { name = "info3" };

		// The enemy is built in the world, then RegisterPrefab below takes it and its children
		// out, so only copies made by Instantiate get frames.
		var enemy = Make("enemy", null, 0, 1, 0, false);
		enemy.AddComponent<EnemyState>();
		// The number collider sits higher than numberStage (1.02 against 1.01), so a tap on a
		// target, which falls inside both 0.4 by 0.4 boxes, hits number.
		Collide(Make("number", enemy.transform, 0, 1.02f, 0), 0.4f, 0.4f);
		var numberStage = Make("numberStage", enemy.transform, 0, 1.01f, 0);
		numberStage.renderer.material = Resources.Load("Materials/GameScene/NemberStage/numberStage") as Material;
		Collide(numberStage, 0.4f, 0.4f);
		Make("gion", enemy.transform, 0, 1.03f, 0);
		Make("stand", enemy.transform, 0, 1, 0);
		Host.RegisterPrefab("Prefab/GameScene/enemy", enemy);
		Host.RegisterPrefab("Prefab/number", Make("number", null, 0, 1, 0));
		Host.RegisterPrefab("Prefab/GameScene/CountDown", CountDown());
	}

	/// <summary>
	/// The parent is set before the position so that the position setter stores the offset from it:
	/// a child placed at y 1.02 under a parent at y 1 keeps 0.02 and follows any copy.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z, bool renderer = true) {
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.position = new Vector3(x, y, z);
		if (renderer) made.AddComponent<Renderer>();
		return made;
	}

	static void Collide(GameObject target, float width, float depth) {
		target.AddComponent<BoxCollider>().size = new Vector3(width, 0, depth);
	}

	// A rapid-tap button, apart from the targets' spots.
	static GameObject Button(string name) {
		var button = Make(name, null, 0, 2, -5.2f);
		button.tag = "rendaBtn";
		Collide(button, 1, 0.6f);
		button.active = false;
		return button;
	}

	static GameObject CountDown() {
		var root = Make("CountDown", null, 0, 3, -2, false);
		var script = root.AddComponent<CountdownScript>();
		script.countdown = Make("countdown", root.transform, 0, 3, -2);
		script.countdown.renderer.material = new Material { name = "count3" };
		script.countStart = Make("countStart", root.transform, 0, 3, -2);
		script.count2 = new Material { name = "count2" };
		script.count1 = new Material { name = "count1" };
		return root;
	}

	// The targets standing (not yet hit), by number.
	public GameObject[] Targets() => Enumerable.Range(1, 10).SelectMany(n => GameObject.FindGameObjectsWithTag("" + n))
		.Where(t => t.transform.FindChild("number").gameObject.active).ToArray();

	/// <summary>
	/// Runs round(seconds / Step) frames: 4.1 seconds gives 205, and zero or a negative time gives
	/// none.
	/// </summary>
	public void Wait(float seconds) {
		for (int i = 0; i < Math.Round(seconds / Step); i++) Host.Frame(Step);
	}

	// Taps where the target, "renda" button or "splash" stands; false when it is not there.
	public bool Tap(string what) {
		// renda means rendaObjAndroid and splash the splash field, whether or not they are active;
		// any other word is the tag of a standing target.
		var target = what == "renda" ? rendaObjAndroid : what == "splash" ? splash : Targets().FirstOrDefault(t => t.tag == what);
		if (target == null) return false;
		var at = target.transform.position;
		// The world point (x, z) is handed over as screen (x, y), which the camera's
		// ScreenPointToRay turns back into (x, z).
		Host.Frame(Step, null, new Vector3(at.x, at.z, 0));
		return true;
	}

	// Runs one command line; returns what is to be said of it, or null.
	public string Command(string line) {
		// Empty entries are dropped, so extra spaces do not matter; an empty line has no first
		// word and ends as unknown.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int number = 1;
		switch (words.FirstOrDefault()) {
			case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
				Wait(seconds);
				return null;
			case "tap" when words.Length == 2:
				return Tap(words[1]) ? null : "no " + words[1] + " to tap";
			case "key" when Enum.GetNames<KeyCode>().Contains(words.ElementAtOrDefault(1)) && (words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out number)):
				// The key is held in each of these frames, and GetKeyDown needs the frame before
				// to be without it, so key Escape 5 reports a press only in the first frame.
				for (int i = 0; i < number; i++) Host.Frame(Step, Enum.Parse<KeyCode>(words[1]));
				return null;
			case "pause" when words.Length == 1:
				Host.Pause(true);
				return null;
			case "resume" when words.Length == 1:
				Host.Pause(false);
				return null;
			case "quit" when words.Length == 1:
				Host.Quit();
				return null;
			case "page" when words.Length == 2 && int.TryParse(words[1], out var page):
				// SendMessage throws if no behaviour on the board declares changeMaterial, and
				// does nothing while the board is inactive.
				infoBoard.SendMessage("changeMaterial", page);
				return null;
		}
		return "unknown command: " + line;
	}

	public string State() {
		// Number objects are read left to right by x, each material name losing its first six
		// characters: number1 gives 1.
		var digits = GameObject.FindGameObjectsWithTag("dynamicNumber").OrderBy(d => d.transform.position.x).Select(d => d.renderer.material.name.Substring(6));
		// The target whose numberStage shows targetNumberStage gets a star, as in 1* 2 3.
		var targets = Targets().Select(t => t.tag + (t.transform.FindChild("numberStage").gameObject.renderer.material.name == "targetNumberStage" ? "*" : ""));
		var bgm = mainCamera.audio;
		// A missing texture or clip prints as empty text, and the level is - until LoadLevel
		// records a name.
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} stage={1} score={2} digits={3} targets=[{4}] bg={5} splash={6} bgm={7} {8} level={9}",
			Time.time, GameinfoScript.getStage(), GameinfoScript.getScore(), string.Concat(digits), string.Join(" ", targets),
			bgPlane.renderer.material.mainTexture?.name, splash.active ? splash.renderer.material.mainTexture?.name : "off",
			bgm.clip?.name, bgm.isPlaying ? "playing" : "stopped", Application.loadedLevelName ?? "-");
	}
}
