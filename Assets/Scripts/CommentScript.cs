/*
 * Sets this object's texture once, at start, to the commentary image of the current stage.
 */
using UnityEngine;

public class CommentScript : MonoBehaviour {
	
	//解説ミューションゲームオブジェクト
	private GameObject comment;

	/// <summary>
	/// For example, stage 3 loads the texture at "Materials/GameScene/back_03_serifu".
	/// </summary>
	void Start () {
		//現在のステージ取得
		int stage = GameinfoScript.getStage();
		
		//解説のマテリアルチェンジ
		gameObject.renderer.material.mainTexture = Resources.Load ("Materials/GameScene/back_0" + stage + "_serifu") as Texture;
	
	}

}
