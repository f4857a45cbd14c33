/*
 * Runs the main game scene. Each round spawns numcount numbered targets at shuffled spots, and the
 * player taps them in ascending order, earning one point per correct tap. On every nonzero
 * multiple of four rounds, outside renda mode, a cut-in hands off to renda mode, where tapping a
 * button hits the targets in order. Reaching the stage's score threshold ends renda mode, raises
 * the stage and starts the win cut-in. Many steps go by SendMessage to this object's components,
 * such as CutInEffect, which call back into bgmstop, initEnemie, finishCutinAnimation and
 * bgmChenge. GameinfoScript holds the shared score and stage.
 */
using UnityEngine;
using System.Collections;

public class GameMaster : MonoBehaviour {

	//間違ったオブジェクトに当たった時のゲームオブジェクト
	public GameObject missplane;

	//新iphone用 
	public GameObject bgplane4s;

	//バックグラウンドオブジェクト
	public GameObject bgplane;

	//連打モードibjectゲームオブジェクト
	public GameObject rendaObj;

	/// <summary>
	/// Used in place of rendaObj when running on Android, in both finishRendaMode and
	/// finishCutinAnimation.
	/// </summary>
	public GameObject rendaObjAndroid;

	public GameObject starplatinum;

	//ゲーム中のbgm音声ファイル
	public AudioClip bgmClip;

	//数字をタッチした時のSEの音声ファイル
	public AudioClip audioClipHit;

	//3DタッチのRaycast用変数
	private RaycastHit hit;
	
	//3DタッチのRay用変数
	private Ray ray;

	//bgm               
	private AudioSource bgm;

	// 出現したコメットのナンバーのゲームオブジェクトを格納する配列
	private GameObject[] enemies;

	// コメットを出す場所を格納する配列
	private Vector3[] enemyLocations;

	/// <summary>
	/// 出現位置をランダムに変えるため、
	/// enemyLocationsに入れる前に、イジるのに必要な箱
	/// </summary>
	private Vector3[] defaultLocations;

	// 反映させる前に一度止めておく箱
	private Vector3 usedLocation;
	
	// コメットのプレファブ
	private GameObject enemy;

	// 上手に出来た数を入れる変数
	private int scoreCount;

	//ステージカウント
	private int stageCount;

	//連打モードのフラグ（初期値False）
	private bool rendaModeFlg;

	//カットインアニメーションのフラグ（初期値False）
	private bool cutinAnimationFlg;

	/// <summary>
	/// The tag number of the target to tap next, starting at 1. Once it passes numcount, the round
	/// is over and Update spawns a new one.
	/// </summary>
	private int nextNumber = 1;

	//次回ステージ遷移時の番号
	private int nextStageNumber = 50;

	/// <summary>
	/// Targets per round. It is 3 until countup raises it, up to 10, which is the number of slots
	/// in enemyLocations.
	/// </summary>
	private int numcount = 3;

	//ダイナミックナンバー用変数
	private DynamicNumber dynamicNumber;

	void Awake(){
		// Hides the icon view with this id before play starts.
		ImobileIconController.setIconViewEnabled(1234567899, false);

		// Resetting stage and score here makes each entry into the scene start fresh in the static
		// shared state.
		GameinfoScript.setStage(1);

		GameinfoScript.setScore(0);

		float	 height = Screen.height;
		float	 width = Screen.width;
		// Example: a screen 640 wide and 960 high gives 3 × 640 / 2 = 960, which equals the
		// height, so the alternative background replaces bgPlane. The test is exact float
		// equality.
		float   Iphone4s = (3 * width) / 2;
		
		if(Iphone4s == height){
			var bgPlaneiOS = GameObject.Find("bgPlane").gameObject;
			bgPlaneiOS.active = false;
			bgplane4s.active = true;
		}
	}

	void Start () {
		// bgmstop, bgmstart and bgmChenge all drive this same looping AudioSource on this object.
		bgm = gameObject.audio;
		bgm.clip = bgmClip;
		bgm.loop = true;
		bgmstart();

		// 敵のナンバー位置
		enemyLocations = new Vector3[] {
			new Vector3(1.31f, 0.96f, -2.11f),
			new Vector3(0.07f, 0.96f, -2.842455f),
			new Vector3(0.32f, 0.96f, -1.33f),
			new Vector3(1.27504f, 0.96f, -3.99655f),
			new Vector3(0.8126462f, 0.96f, -3.374991f),
			new Vector3(-0.35f, 0.96f, -0.42f),
			new Vector3(-1.01f, 0.96f, -2.26f),
			new Vector3(1.233f, 0.96f, -0.6058806f),
			new Vector3(-1.402583f, 0.96f, -3.504925f),
			new Vector3(-1.31f, 0.96f, -1f)
		};
		
		// 敵のスタートオブジェクト位置
		defaultLocations = new Vector3[] {
			new Vector3(-1.4f, 1.15f,-6.4f),
			new Vector3(1.4f, 1.15f,-6.4f),
			new Vector3(0.03f,1.15f,-6.4f),
		};
		
		// コメットのプレファブを発見
		enemy = Resources.Load("Prefab/GameScene/enemy") as GameObject;
	
		// ダイナミックナンバー表示設定
		dynamicNumber = new DynamicNumber(new Vector3(1.195215f, 1f, 0.8070682f), new Vector3(0.021f, 1f, 0.029f),
		                                  new Vector3(0f, 180f, 0f), Color.white, "dynamicNumber");
		// Start runs after Awake, so this sees whether Awake switched to the alternative
		// background and places the score to match.
		if(bgplane4s.active == true){
			dynamicNumber.setNumberPosition(new Vector3(1.86f, 1f, 0.658f));
		}else{
			dynamicNumber.setNumberPosition(new Vector3(1.195215f, 1f, 0.76f));
		}
	}

	void Update()
	{	
		
		// While the cut-in plays, input and round spawning are frozen until finishCutinAnimation
		// clears the flag.
		if(cutinAnimationFlg == true){
			return;
		}
		
		// 次に打つ数がコメットの個数より多いならば
		if (nextNumber > numcount)
		{
			nextEnemy();  // 新たなコメットをセット
		}
		
		// 連打モードのとき
		if(rendaModeFlg == true){
			// In renda mode only taps on the renda button count. In normal mode taps must hit the
			// targets' numbers in order.
			hitJudgEnemyRendaMode();
		}else{
			hitJudgEnemyNormalMode();
		}
		
		//現在のスコアカウントを変数scoreNowに入れる
		int scoreNow = GameinfoScript.getScore();
		
		//次ステージ到達判定
		if(nextStageNumber <= scoreNow){
			//カットイン処置
			nextStage();
		}
	}
	
	//ゲーム中bgm音をストップ
	void bgmstop(){
		bgm.Pause();
	}
	
	//ゲーム中bgm音を再生
	void bgmstart(){
		bgm.Play();
	}
	
	//ゲーム中bgm音変更
	void bgmChenge(){
		
		int stagenum = GameinfoScript.getStage();
		
		bgm.Pause();
		
		// Loads the track for the current stage; for example, stage 3 loads "audio/bgm3".
		bgm.clip =  Resources.Load ("audio/bgm" + stagenum)as AudioClip;
		
		bgmstart();
	}

	/// <summary>
	/// Runs once the score reaches nextStageNumber. Below stage 5 it raises the stage and its
	/// threshold, leaves renda mode and then triggers winCutin. The stage must be raised first
	/// because winCutin shows the win image for stage minus one.
	/// </summary>
	void nextStage(){

		int stagenum = GameinfoScript.getStage();

		//ステージ色取得
		int iColor = PlayerPrefs.GetInt("colkey" + stagenum);

		// Records the reached stage as 1 under "colkey" plus the stage number, writing only when
		// it is not already 1.
		if(iColor != 1){
			PlayerPrefs.SetInt("colkey" + stagenum, 1);
		}

		//次のステージ番号が５より低い場合
		if(stagenum < 5){
			//１足す
			stagenum ++;

			//ステージカウント呼び出し
			StageCoutUp(stagenum);

			//ゲーム進行情報にステージ番号を入れる
			GameinfoScript.setStage(stagenum);

			//連打モード終了処理
			finishRendaMode();

			// nextNumber is reset before winCutin, so initEnemie there destroys every target of
			// the round from index 0 on.
			nextNumber = 1;

			//カットイン処置
			gameObject.SendMessage("winCutin");

		}
	}
	
	// 生成してなかったコメットを消す
	void initEnemie(){
		
		// ナンバーの数だけループ
		for (int i = nextNumber - 1; i < numcount; i++)
		{
			// 残りのナンバーコメットを削除
			Destroy(enemies[i]);
		}
		
	}
	
	// 新たなコメットを追加
	void nextEnemy(){
		
		//ステージカウントが0以上 且つ　4の余り０の時、連打モードフラグがfalseのとき
		if(stageCount != 0 && stageCount % 4 == 0 && rendaModeFlg == false){

			//カットイン実行
			cutinAnimationFlg = true;
			
			//カットイン処置
			gameObject.SendMessage("cutinAnimation");

			//広告非表示
			gameObject.SendMessage("Advisible", false);

			//ライフ削り無効化
			gameObject.SendMessage("LifeDownNotActive");

			//ステージカウントを足す
			stageCount++;	
		}else{
			// 指定回数分の1か所のコメットの生成
			gameObject.SendMessage("LifeUp");
			// countup runs before setEnemy so the new round's size reflects the current
			// stageCount. For example, stageCount 3 gives a round of 4 targets.
			countup();
			setEnemy();

			//nextNumberに1を入れる
			nextNumber = 1;

			// 連打モードでないならば、ステージ数カウントをインクリメント
			if (!rendaModeFlg)
			{
				// Rounds in renda mode do not advance stageCount, so they move neither the next
				// cut-in nor the size steps.
				stageCount++;
			}
		}
		
	}
	
	// 連打モード終了処理
	void finishRendaMode(){

		//Bgｍがゲーム中で鳴っていないとき
		if (!bgm.isPlaying && GameinfoScript.getLifeflg() == true)
		{
			//ゲーム中のbgmを再生
			bgmstart();
		}

		//広告表示
		gameObject.SendMessage("Advisible", true);

		//ゲーム進行情報のステージ番号をゲットし代入
		int stagenum = GameinfoScript.getStage();

		//背景マテリアル変更
		bgplane.renderer.material.mainTexture = Resources.Load ("Materials/GameScene/back" + stagenum)as Texture;

		//連打ボタンオブジェクトを非表示に
		if (Application.platform == RuntimePlatform.Android) {
			// Hides the renda button using the same platform choice that finishCutinAnimation uses
			// to show it.
			rendaObjAndroid.SetActiveRecursively(false);
		} else {
			rendaObj.SetActiveRecursively(false);
		}

		//連打モードフラグをfalse
		rendaModeFlg = false;
	}

	//カットインアニメーション終了時のメソッド
	void finishCutinAnimation(){
		// CutInEffect calls this 2.3 seconds after the cut-in starts. nextNumber still exceeds
		// numcount at that point, so the next Update spawns the first renda round.
		if (Application.platform == RuntimePlatform.Android) {
		rendaObjAndroid.SetActiveRecursively(true);
		} else {
		rendaObj.SetActiveRecursively(true);
		}

		//カットインアニメーションフラグをfalse
		cutinAnimationFlg = false;

		//連打モードフラグをtrue
		rendaModeFlg = true;

		//ライフ削り有効化
		gameObject.SendMessage("LifeDownActive");

		//制限時間タイマースタート
		gameObject.SendMessage("startTimer");
	}
	
	// 番目のコメット判定処理
	void hitJudgEnemyNormalMode(){
		
		//間違ったオブジェクトに当たった時のゲームオブジェクトのActiveがtrueのとき
		if(missplane.active == true){
			// Taps are ignored while the miss plane shows, which lasts 0.2 seconds (see
			// MissChenge).
			return;
		}
		
		//3D用のタッチ処理
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		//マウス左クリック＋Raytipが有効のとき
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
		{
			
			//ゲームオブジェクトを取得
			GameObject hitObject = hit.transform.gameObject;
			
			//したオブジェクトの名前が"number"だっだら
			if (hitObject.transform.name.Equals("number") || hitObject.transform.name.Equals("numberStage"))
			{
				
				// 押した数が次打つ数だったら
				if(int.Parse(hitObject.transform.parent.gameObject.tag).Equals(nextNumber)){
					
					// enemyGenerate tags targets "1" to numcount, so the parent's tag parsed as an
					// int is the target's order. A match hits the target; any other number shows
					// the miss plane.
					hitEnemy();  // コメット当たり処理をする
					
				} else {  // 間違ったら
					
					missplane.active = true;
					
					//コルーチン開始
					StartCoroutine("MissChenge");
				}
				
			}
			
		}
	}
	
	void hitJudgEnemyRendaMode(){
		
		//3D用のタッチ処理
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		//マウス左クリック＋Raytipが有効のとき
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
		{
			//ゲームオブジェクトを取得
			GameObject hitObject = hit.transform.gameObject;
			
			//タッチしたオブジェクトのタグが"rendaBtn"だったら
			if (hitObject.tag.Equals("rendaBtn"))
			{	
				// In renda mode every tap on the button hits the current target in order.
				hitEnemy();  // コメット当たり処理をする
			}
		}
	}	
	
	/// <summary>
	/// Hits the target at nextNumber − 1, adds a point, updates the shared score and the on-screen
	/// number, and moves the highlight to the next target. Example with numcount 3 and nextNumber
	/// 2: target 2 is hit, target 3 is highlighted and nextNumber becomes 3.
	/// </summary>
	void hitEnemy(){		
		//画面振動メソッド呼び出し
		kabeshake();
		
		// 現在のコメットのダメージ処理を呼び出す
		enemies[nextNumber - 1].SendMessage("enemyDamage");

		// 入力状態の数と上手に出来た数を足す
		scoreCount++;
		GameinfoScript.setScore(scoreCount);

		dynamicNumber.dispDynamicNumber(scoreCount);
		
		changeEnemyNumberStageMaterial(enemies[nextNumber - 1], false);
		
		// The last target has no successor, so this check keeps enemies[nextNumber] inside the
		// array.
		if(nextNumber != numcount){
			changeEnemyNumberStageMaterial(enemies[nextNumber], true);
		}
		
		//次に打つ数のナンバーを足す
		nextNumber++;
		
		// The hit sound plays when the "sound" pref is 0, which is also what GetInt returns when
		// the key is unset.
		if(PlayerPrefs.GetInt("sound") == 0){
			gameObject.audio.PlayOneShot(audioClipHit);
		}
	}
	
	/// <summary>
	/// コメットを生成し、出現場所をランダムに決める
	/// </summary>
	private void setEnemy(){
		
		//インデックスナンバー
		enemies = enemyGenerate(numcount);
		
		//最初のnumberのマテリアルを変更
		changeEnemyNumberStageMaterial(enemies[0], true);
		
		//要素数をランダムに入れ替える
		for(int i = 0; i < enemyLocations.Length; i++) {
			
			// Shuffles the ten slots in place by swapping each slot with a random one at or after
			// it (Fisher–Yates).
			int changeNumber=Random.Range(i, enemyLocations.Length);
			
			usedLocation = enemyLocations[i];
			enemyLocations[i] = enemyLocations[changeNumber];
			enemyLocations[changeNumber] = usedLocation;
		}
		
		//インデックスナンバーの移動
		for(int i = 0; i < enemies.Length; i++) {
			// Each target takes one of the first numcount shuffled slots, so no two targets share
			// a spot. The move is given a time of zero.
			iTween.MoveTo(enemies[i], enemyLocations[i], 0);
		}
		
	}

	IEnumerator MissChenge() {
		//0.2秒間処理を待つ
		yield return new WaitForSeconds (0.2f);
		
		missplane.active = false;
		
	}
	
	// インデックスとするナンバーの生成処理
	GameObject[] enemyGenerate(int enemySu){
		GameObject[] enemies = new GameObject[enemySu];
		
		//インデックスナンバーのランダム配置処理
		for (int i = 0; i < enemySu; i++)
		{
			
			int j = Random.Range(1, defaultLocations.Length);
			
			//インデックスナンバーのGameObjectを生成			                     
			GameObject obj = Instantiate(enemy, defaultLocations[j], Quaternion.identity)as GameObject;
			
			// The tag is set before init because EnemyState.init reads it to choose the number
			// material.
			obj.tag = "" + (i + 1);
			
			//初期メソッド呼び出し
			obj.SendMessage("init");
			enemies[i] = obj;
		}
		return enemies;
	}
	
	//高速化の処理
	void countup(){
		
		// Raises the round size by one every three rounds: stageCount 0–2 keeps 3, 3–5 gives 4,
		// and so on up to 10 from 21 onward.
		if(stageCount >= 3 && stageCount < 6){
			numcount = 4;
		}else if(stageCount >= 6 && stageCount < 9){
			numcount = 5;
		}else if(stageCount >= 9 && stageCount < 12){
			numcount = 6;
		}else if(stageCount >= 12 && stageCount < 15){
			numcount = 7;	
		}else if(stageCount >= 15 && stageCount < 18){
			numcount = 8;
		}else if(stageCount >= 18 && stageCount < 21){
			numcount = 9;
		}else if(stageCount >= 21){
			numcount = 10;
		}	
	}
	
	/// <summary>
	/// Sets the score needed to leave each stage (110, 160, 220 and 270 for stages 2 to 5, after
	/// the initial 50) and stores it in PlayerPrefs.
	/// </summary>
	void StageCoutUp(int stagenum){
		
		//ステージ２に変更するとき
		if(stagenum == 2){
			nextStageNumber = 110;
		}		
		
		//ステージ３に変更するとき
		if(stagenum == 3){
			nextStageNumber = 160;
		}
		
		//ステージ４に変更するとき
		if(stagenum == 4){
			nextStageNumber = 220;
		}
		
		//ステージ５に変更するとき
		if(stagenum == 5){
			nextStageNumber = 270;
		}
		
		PlayerPrefs.SetInt("nextStageNumber",nextStageNumber);
	}
	
	/// <summary>
	/// Marks one target's numberStage child as the current target or as a plain number by swapping
	/// its material.
	/// </summary>
	private void changeEnemyNumberStageMaterial (GameObject enemy, bool targetOn){
		Material enemyNumberMaterial;
		if(targetOn){
			enemyNumberMaterial = Resources.Load("Materials/GameScene/NemberStage/targetNumberStage") as Material;
		} else  {
			enemyNumberMaterial = Resources.Load("Materials/GameScene/NemberStage/numberStage") as Material;
		}
		
		GameObject childNumberStage = enemy.transform.FindChild("numberStage").gameObject;
		childNumberStage.renderer.material = enemyNumberMaterial;
	}
	
	//画面振動処理
	void kabeshake(){
		StartCoroutine("shake");
	}
	
	//画面振動処理
	IEnumerator shake() {
		// The offsets −0.1, +0.2, −0.05 and −0.05 sum to zero, so the camera ends where it started
		// after 0.3 seconds.
		gameObject.transform.position -= new Vector3(0.1f, 0f, 0f);
		
		yield return new WaitForSeconds(0.1f);
		
		gameObject.transform.position += new Vector3(0.2f, 0f, 0f);
		
		yield return new WaitForSeconds(0.1f);
		
		gameObject.transform.position -= new Vector3(0.05f, 0f, 0f);
		
		yield return new WaitForSeconds(0.1f);
		
		gameObject.transform.position -= new Vector3(0.05f, 0f, 0f);
		
	}

}
