/*
 * Sets up and removes one numbered target. GameMaster sends init after tagging the target with its
 * order. init picks the number material, hides the hit effect and applies the current stage's
 * stand material. enemyDamage swaps the target to its hit look using random images and destroys it
 * 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class EnemyState : MonoBehaviour {
	string materialStandName;
	private int stageNum;
	
	void init(){
		// The stage is captured at init, so the hit texture uses the stage the target was made in.
		stageNum = GameinfoScript.getStage();
		
		//プレファブのナンバーマテリアル取得
		Material numberMaterial = Resources.Load("Materials/GameScene/Number/number" + gameObject.tag) as Material;

		//表示序数マテリアルにオブジェクト指定
		GameObject number = gameObject.transform.FindChild("number").gameObject;
		
		//表示序数にマテリアルを指定
		number.renderer.material = numberMaterial;
		
		//表示数が１０のときのみ反映
		if(gameObject.tag == "10"){
			// Tag "10" gets its own scale for its two-digit number.
			number.transform.localScale = new Vector3(0.4129624f,0.0001f,0.4082019f);
		}
		
		//ギョンマテリアル取得・非アクティブ
		GameObject gionObj = gameObject.transform.FindChild("gion").gameObject;
		gionObj.active = false;
		
		//スタンドマテリアル
		Material standMaterial = Resources.Load("Materials/GameScene/Stand/stand" + stageNum) as Material;
		
		//表示序数マテリアルにオブジェクト指定
		GameObject standObj = gameObject.transform.FindChild("stand").gameObject;
		
		//表示序数にマテリアルを指定
		standObj.renderer.material = standMaterial;
		
		materialStandName = standMaterial.name;
	}
	
	void enemyDamage(){
		StartCoroutine("enemyDamegeCoroutine");
	}
	
	IEnumerator enemyDamegeCoroutine() {
		//indexナンバー表示オブジェクト非表示
		GameObject childNumber = gameObject.transform.FindChild("number").gameObject;
		childNumber.active = false;
		
		//指列表示オブジェクト
		GameObject childGion = gameObject.transform.FindChild("gion").gameObject;
		childGion.active = true;
		// Random.Range over ints excludes the upper bound, so this gives 1 or 2 and img_no below gives
		// 1 to 4.
		int Ran = Random.Range(1, 3);
		Material MaterialGion = Resources.Load("Materials/GameScene/Gion/gion" + Ran ) as Material;
		childGion.renderer.material = MaterialGion;
		
		//現在のステージ数序数表示オブジェクト非表示
		GameObject childNumberStage = gameObject.transform.FindChild("numberStage").gameObject;
		childNumberStage.active = false;
		
		GameObject childStand = gameObject.transform.FindChild("stand").gameObject;
		int img_no = Random.Range(1, 5);
		// Example: stage 2 with img_no 3 loads "stand02_on_3".
		Texture standTexture = Resources.Load("Materials/GameScene/stand0" + stageNum + "_on_" + img_no) as Texture;
		childStand.renderer.material.mainTexture = standTexture;
		
		//中to捆スケールの変更
		gameObject.transform.localScale = new Vector3(1f, 0.0026f, 1.8f);
		
		childStand.active = true;
		
		// The target stays for 0.3 seconds before it is destroyed. GameMaster has already moved
		// nextNumber past it, so initEnemie no longer reaches it.
		yield return new WaitForSeconds(0.3f);
		
		//オブジェクト削除
		Destroy(gameObject);
	}
}
