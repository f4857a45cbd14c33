/*
 * Stages the cut-in and win sequences for the main game object, driven by SendMessage from
 * GameMaster. cutinAnimation shows the cut-in, plays its sound and hands control back with
 * finishCutinAnimation 2.3 seconds later. winCutin shows the win splash, stops the music and the
 * life drain, and clears leftover targets. After 3 seconds it turns the splash into a
 * tap-to-continue button. Tapping it spawns the countdown, restores the life flag and ads, and
 * switches the music to the new stage's track.
 */
using UnityEngine;
using System.Collections;

public class CutInEffect : MonoBehaviour {

	//カットインステージオブジェクト
	public GameObject cutinStage;

	//カットインオブジェクト
	public GameObject cutinObj;

	//カウントダウンオブジェクト
	private GameObject CountDown;

	//スペシャルスプラッシュオブジェクト
	public GameObject specialSplash;

	//バックグラウンドオブジェクト
	public GameObject bgplane;

	//次ステージ遷移フラグ
	private bool TapNextflg;

	//タッチ時Raycast用変数
	private RaycastHit hit;

	//タッチ時Raycast用変数
	private Ray ray;

	//カットイン時の音声
	public AudioClip audioClip;

	//勝利時の音声
	public AudioClip WinClip;

	void Update () {

		// winCutinStop sets TapNextflg, and nothing here clears it. After the tap, the splash is
		// inactive and retagged, so later clicks no longer match it.
		if(TapNextflg){
			NextStageCreate();
		}
	
	}

	//カットインアニメーション
	void cutinAnimation(){

		//カットインステージアクティブ有効化
		cutinStage.active = true;

		//変数statgeに現在のステージを取得
		int stage = GameinfoScript.getStage();

		//背景マテリアル変更
		bgplane.renderer.material.mainTexture = Resources.Load ("Materials/GameScene/back" + stage + "_renda")as Texture;

		// Stage 1 keeps the cut-in material already set in the scene, and only stages 2 and up
		// load a numbered one.
		//ステージ2以上のとき
		if(stage >= 2){
			// Finds the cut-in object by name in the scene on each call.
			var cutin = GameObject.Find("cutin").gameObject;
			cutin.renderer.material = Resources.Load ("Materials/GameScene/Cutin/cutin" + stage) as Material;
		}

		//カットインアニメーション呼び出し
		cutinObj.animation.Play("cutinAnimation01");

		//カットイン時の音声再生
		gameObject.audio.PlayOneShot(audioClip);
	
		//コルーチン開始
		StartCoroutine("cutinAnimationstop");

	}


	/// <summary>
	/// GameMaster raises the stage before sending winCutin, so stage minus one is the stage just
	/// cleared. For example, clearing stage 1 sets stage 2 and loads back1_win.
	/// </summary>
	void winCutin(){
		//ステージ番号を入れる
		int stagenumNow = GameinfoScript.getStage();

		//勝利時の背景に変更
		specialSplash.renderer.material.mainTexture = Resources.Load ("Materials/GameScene/back" + (stagenumNow - 1) + "_win") as Texture;

		//ゲーム中bgm音をストップさせる
		gameObject.SendMessage("bgmstop");
		gameObject.audio.PlayOneShot(WinClip);

		//ライフ延長フラグをFalseで返す
		GameinfoScript.setLifeflg(false);

		//ライフ削り無効化メッソドを呼び出す
		gameObject.SendMessage("LifeDownNotActive");

		// Asks each component on the background object to run its Start method again.
		bgplane.SendMessage("Start");

		gameObject.SendMessage("initEnemie");

		//スペシャルスプラッシュオブジェクトアクティブ有効化
		specialSplash.active = true;

		//広告非表示
		Advisible(false);

		//コルーチン開始
		StartCoroutine("winCutinStop");
	}

	IEnumerator cutinAnimationstop() {
		//２.3秒間処理を待つ
		yield return new WaitForSeconds (2.3f);

		//カットインステージ非アクティブ
		cutinStage.active = false;

		//カットイン終了メッソドの呼び出し
		gameObject.SendMessage("finishCutinAnimation");

	}

	/// <summary>
	/// Runs 3 seconds after winCutin. The tag set here is the one NextStageCreate checks, so taps
	/// on the splash count only after this point.
	/// </summary>
	IEnumerator winCutinStop() {
		//３秒間処理を待つ
		yield return new WaitForSeconds (3.0f);

		//ゲーム中bgm音をストップさせる
		gameObject.SendMessage("bgmstop");

		//スペシャルスプラッシュ用マテリアルを次ステージ遷移テクスチャに変更
		specialSplash.renderer.material.mainTexture = Resources.Load ("Materials/GameScene/taptonextstage") as Texture;

		//次ステージ遷移フラグを有効に返す
		TapNextflg = true;

		//スペシャルスプラッシュのタッグを変更
		specialSplash.tag = "specialSplash";
	}

	/// <summary>
	/// Casts a ray up to 100 units from the camera through the mouse position. Only the first frame
	/// of a left click counts.
	/// </summary>
	void NextStageCreate(){	
		//３D用のタッチ処理
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		//マウス左クリック＋Raytipが有効のとき
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)){
			
			//ゲームオブジェクトを取得
			GameObject obj = hit.transform.gameObject;
			
			//スペシャルスプラッシュをタッチしたら
			if(obj.transform.tag.Equals("specialSplash")){
				
				//カウントダウンをロード
				CountDown = Resources.Load("Prefab/GameScene/CountDown") as GameObject;
				
				//カウントダウンオブジェクトの生成
				Instantiate(CountDown);
				
				//ライフ延長を有効で返す
				GameinfoScript.setLifeflg(true);
				
				//広告有効
				Advisible(true);
				
				//スペシャルスプラッシュを非アクティブ
				specialSplash.active = false;
				
				//スペシャルスプラッシュのタッグをMainCameraに変更
				specialSplash.tag = "MainCamera";
				
				// bgmChenge loads and plays the track for the stage GameMaster has already raised.
				gameObject.SendMessage("bgmChenge");
			}
		}
	}

	//広告切り替え
	void Advisible(bool adflg){
		// Both branches make the same call to the banner plugin class with the current activity
		// and differ only in the visibility flag.
		if(adflg == true){
			
			AndroidJavaClass adStirBannerController = new AndroidJavaClass("com.gogame.adstirplugins.AdStirBannerController");
			AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
			adStirBannerController.CallStatic("setVisibility", unityActivityObject, true);
		}else{
			
			AndroidJavaClass adStirBannerController = new AndroidJavaClass("com.gogame.adstirplugins.AdStirBannerController");
			AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unityActivityObject = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
			adStirBannerController.CallStatic("setVisibility", unityActivityObject, false);
		}
	}
	
}
