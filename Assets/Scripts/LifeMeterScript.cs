using UnityEngine;

/// <summary>
/// The time meter: while it runs it loses Time.deltaTime each frame, and when it is empty it stops
/// and sends finishGame once.
/// </summary>
public class LifeMeterScript : MonoBehaviour {

	//時間メーターの満タン時間（秒）
	const float lifeMax = 10.0f;

	//ラウンドごとに足す時間（秒）
	const float lifeUpTime = 2.0f;

	//残り時間
	float life = lifeMax;

	//ライフ削り有効フラグ
	bool lifeDownflg;

	//ライフ削り有効化
	void LifeDownActive(){
		lifeDownflg = true;
	}

	//ライフ削り無効化
	void LifeDownNotActive(){
		lifeDownflg = false;
	}

	//ライフ延長（満タンを超えない）
	void LifeUp(){
		life += lifeUpTime;
		if(life > lifeMax){
			life = lifeMax;
		}
	}

	//制限時間タイマースタート（満タンにする）
	void startTimer(){
		life = lifeMax;
	}

	void Update () {
		if(lifeDownflg){
			life -= Time.deltaTime;

			//時間メーターが空になったらゲーム終了
			if(life <= 0){
				lifeDownflg = false;
				gameObject.SendMessage("finishGame");
			}
		}
	}
}
