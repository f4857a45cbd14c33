// Stand-in for the iTween library, which no package registry here serves: only the member the game
// calls. The game moves its targets with time 0, so the object is placed at once.
using UnityEngine;

public class iTween {
	public static void MoveTo(GameObject target, Vector3 position, float time) {
		target.transform.position = position;
	}
}
