/*
 * Shows a non-negative integer as a row of digit objects, one per decimal place. Each is made from
 * a prefab and given the material for its digit. The objects are kept in numberTable by place
 * index and reused on later calls.
 */
using UnityEngine;
using System.Collections;

public class DynamicNumber : MonoBehaviour {

	private Vector3 numberPosition;
	private Vector3 numberScale;
	private Vector3 numberQuaternion;
	private Color numberColor;
	private string numberTag;

	private Hashtable numberTable;

	/**
	 * コンストラクタ
	 */
	public DynamicNumber(Vector3 position, Vector3 scale, Vector3 quaternion, Color color, string tag){
		numberPosition = position;
		numberScale = scale;
		numberQuaternion = quaternion;
		numberColor = color;
		numberTag = tag;
		
		numberTable = new Hashtable();
	}

	/**
	 * 数字表示位置変更
	 */
	public void setNumberPosition(Vector3 position){
		numberPosition = position;
	}

	/**
	 * 表示数値のスケール変更
	 */
	public void setNumberScalse(Vector3 scale){
		numberScale = scale;
	}

	/**
	 * 複数桁スコア表示
	 */
	public void dispDynamicNumber(int score){
		string scoreStr = score.ToString ();
		int digit = scoreStr.Length;

		for(int i = 0;i < digit;i++){
			// Worked for 345: place 0 gives 5/1 = 5, place 1 gives 45/10 = 4.5, which floors to 4,
			// and place 2 gives 345/100 = 3.45, which floors to 3.
			float digitValue = (score % Mathf.Pow(10, i + 1)) / Mathf.Pow(10, i);
			Material numberMaterial = Resources.Load("Materials/DynamicNumber/number" + (Mathf.Floor(digitValue)).ToString()) as Material;
			numberMaterial.color = numberColor;

			// Digit objects are made once per index and later calls only swap their material; one
			// destroyed since is made again.
			GameObject digitObject = (GameObject)numberTable[i.ToString()];

			if(digitObject == null){
				GameObject cylinder = Resources.Load("Prefab/number") as GameObject;
				// Place i sits scale.x × 10 × i to the left of numberPosition, so the ones digit
				// is rightmost. At scale 0.021 the spacing is 0.21.
				float position_x = numberPosition.x - numberScale.x * 10 * i;

				// Position and rotation are applied only when the object is made. A later
				// setNumberPosition moves no digit already shown.
				digitObject = Instantiate(cylinder, new Vector3(position_x, numberPosition.y, numberPosition.z), Quaternion.Euler(numberQuaternion)) as GameObject;
				numberTable[i.ToString()] = digitObject;
			}
			digitObject.renderer.material = numberMaterial;
			digitObject.transform.localScale = numberScale;
			digitObject.tag = numberTag;

		}

		// A score with fewer digits removes the higher digits left from the one before.
		for(int i = digit; numberTable.ContainsKey(i.ToString()); i++){
			Destroy((GameObject)numberTable[i.ToString()]);
			numberTable.Remove(i.ToString());
		}
	}

	/**
	 * 表示中数値全削除
	 */
	public void dynamicNumberAllDestroy(string tag){	
		// Destroys every object carrying the tag, whether or not this instance made it.
		if (GameObject.FindGameObjectsWithTag (tag) != null){
			GameObject[] GameObjects = GameObject.FindGameObjectsWithTag (tag);
			for(int i=0;i < GameObjects.Length;i++) {
				Destroy( GameObjects[i] );
			}
		}
	}

}
