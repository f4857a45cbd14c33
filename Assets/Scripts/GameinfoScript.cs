/*
 * Holds the score, stage, life flag and collection flag as static fields with get and set methods,
 * shared by the game's scripts. Because they are static, the values outlive scene loads, so
 * ScoreScene can still read them.
 */
using UnityEngine;

public class GameinfoScript : MonoBehaviour {


	//ゲームスコア
	static int score;

	public static void setScore (int scorecount){
		score = scorecount;
	}

	public static int getScore(){
		return score;
	}

	//ゲームステージ番号
	static int stage;

	public static void setStage(int Stagenum){
		stage = Stagenum;
	}

	public static int getStage(){
		return stage;
	}
	
	//ライフ延長フラグ
	static bool lifeflg;
	 
	public static void setLifeflg(bool Lifeflg){
		lifeflg = Lifeflg;
	}
	
	public static bool getLifeflg(){
		return lifeflg;
	}

	//図鑑カウントフラグ
	static bool colflg;
	
	public static void setCollectionflg(bool Colflg){
		colflg = Colflg;
	}
	
	public static bool getCollectionflg(){
		return colflg;
	}

	//Iphone用コード
	public static string gamefeatIphone = "YOUR_GAMEFEAT_IPHONE_CODE";

}
