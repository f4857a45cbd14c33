/*
 * Ends the game when finishGame is sent. It clears the remaining targets, stops the music, plays
 * the lose sound and shows a splash chosen by score, then loads ScoreScene after 2.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class FinishGame : MonoBehaviour {

	//スペシャルスプラッシュオブジェクト
	public GameObject specialSplash;

	//時間メーター空切れ時の音声
	public AudioClip audioLoseshot;

	//ゲーム終了処理
	void finishGame(){
		//エリア名
		int area = PlayerPrefs.GetInt("area",1);

		//スコア表示
		int scoreCount = GameinfoScript.getScore();
		//ゲーム中bgm音をストップさせる
		gameObject.SendMessage("initEnemie");
		gameObject.SendMessage("bgmstop");
		gameObject.audio.PlayOneShot(audioLoseshot);

		//得点で背景変更
		if(scoreCount > 400){
			// A score above 400 shows the win image; a score of 400 or less shows the other image.
			specialSplash.renderer.material.mainTexture = Resources.Load ("Materials/GameScene/back5_win") as Texture;			
		}else{
			specialSplash.renderer.material.mainTexture = Resources.Load ("Materials/GameScene/bad_4s") as Texture;
		}
		
		//スペシャルスプラッシュ有効化
		specialSplash.active = true;
		
		//ライフ延長　無効
		GameinfoScript.setLifeflg(false);
		
		//コルーチン開始
		StartCoroutine("SceneMove");
		
	}
	
	IEnumerator SceneMove() {
		//2.4秒間処理を待つ
		yield return new WaitForSeconds (2.4f);
		
		//スコアシーン
		Application.LoadLevel("ScoreScene");
	}

}
