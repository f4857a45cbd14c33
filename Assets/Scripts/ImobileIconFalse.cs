/*
 * Hides the icon view with id 1 when this object wakes.
 */
using UnityEngine;

public class ImobileIconFalse : MonoBehaviour {

	void Awake () {
		ImobileIconController.setIconViewEnabled(1, false);
	}
}
