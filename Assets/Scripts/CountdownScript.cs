using UnityEngine;

/// <summary>
/// Counts from the first frame: 1 to 2 s shows count2, 2 to 3 s count1, 3 to 4 s the start image,
/// and after 4 s the object is destroyed and play begins.
/// </summary>
public class CountdownScript : MonoBehaviour {

	//メインカメラゲームオブジェクト
	private GameObject maincamera;

	//カウントダウンゲームオブジェクト
	public GameObject countdown;

	//カウントスタートゲームオブジェクト
	public GameObject countStart;

	//カウントダウンマテリアル＃2
	public Material count2;

	//カウントダウンマテリアル＃１
	public Material count1;

	//経過時間
	float Times;

	//カウント有効フラグ
	int flg;

	void Start () {

		//カウントスタート無効化
		countStart.active = false;

	}

	void Update () {
	
		//経過時間に毎秒増える値を入れる
		Times += Time.deltaTime;

		//変数Timesが1以上かつ2以下のとき
		if(Times > 1.0f && Times < 2.0f){

			//カウントダウンマテリアルに＃2に変更
			countdown.renderer.material = count2;
		}

		//変数Timesが2以上かつ3以下のとき
		if(Times > 2.0f && Times < 3.0f){

			//カウントダウンマテリアルに＃１に変更
			countdown.renderer.material = count1;
		}

		//変数Timesが3以上かつ4以下のとき
		if(Times > 3.0f && Times < 4.0f){

			//カウントダウン無効化
			countdown.active = false;

			//カウントスタート有効化
			countStart.active = true;
		}

		//変数Timesが4.0fを超えかつflg文が０の時
		if(Times > 4.0f && flg == 0){

			//flg文に1を追加する
			flg ++;

			//カウントダウンゲームオブジェクト破壊
			Destroy(gameObject);

			//メインカメラオブジェクトを検索
			maincamera = GameObject.Find("MainCamera").gameObject;

			//メインカメラスクリプト　setEnemyメッソドを呼び出す
			maincamera.SendMessage("setEnemy");

			//メインカメラスクリプト LifeDownActiveメッソドを呼び出す
			maincamera.SendMessage("LifeDownActive");
		}
	
	}
}
