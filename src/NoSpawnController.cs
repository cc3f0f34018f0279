/*
 * Reports whether a point is in a no-spawn area: inside a rectangle offset from this object when
 * noZone is unset, else when any passed hit struck noZone.
 */
using UnityEngine;

public class NoSpawnController : MonoBehaviour {

	public Vector2 leftTop;
	public Vector2 rightBottom;
	public Collider2D noZone;

	public bool isInNoSpawn(Vector2 point, RaycastHit2D[] allHits) {
		if (noZone == null) {
			// Strict bounds, so a point on an edge counts as outside.
			if (point.x > transform.position.x + leftTop.x) {
				if (point.x < transform.position.x + rightBottom.x) {
					if (point.y < transform.position.y + leftTop.y) {
						if (point.y > transform.position.y + rightBottom.y) {
							return true;
						}
					}
				}
			}
		} else {
			for (int i = 0; i < allHits.Length; i++) {
				if (allHits [i].collider == noZone) {
					return true;
				}
			}
		}
		return false;
	}
}
