/*
 * Marks the matching See journal item found once the player comes within range of this object,
 * then removes this component and all others watching the same seeObject. Start drops it at once
 * if that item was already found.
 */
using UnityEngine;

public class JournalPlayerCanSee : MonoBehaviour {

	float distance;
	Transform player;
	public float minDistance;
	public JournalItem.CanSeeObject seeObject;

	void Start () {
		// Range is the world height of the lower 40% of the viewport, raised to minDistance if
		// smaller.
		Vector3 top = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0.4f, 0));
		Vector3 bottom = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 0));
		this.distance = Vector3.Distance (top, bottom);
		if (this.distance < this.minDistance) {
			this.distance = this.minDistance;
		}
		this.player = GameObject.FindGameObjectWithTag ("Player").transform;
		this.checkFound ();
	}

	void Update () {
		float distPlayer = Vector3.Distance (player.transform.position, transform.position);
		if (distPlayer < this.distance) {
			foreach (JournalItem ji in MainMenuController.instance.journalItems) {
				if (ji.foundMethod == JournalItem.FoundMethod.See && ji.seeObject == this.seeObject) {
					ji.setHasFound (transform);

					// Removes every other watcher of this seeObject, so no copy keeps checking
					// after the item is found.
					foreach (JournalPlayerCanSee jpcs in FindObjectsOfType<JournalPlayerCanSee>()) {
						if (jpcs.seeObject == this.seeObject && jpcs != this) {
							DestroyImmediate (jpcs);
						}
					}

					DestroyImmediate (this);
					break;
				}
			}
		}
	}

	void checkFound () {
		foreach (JournalItem ji in MainMenuController.instance.journalItems) {
			if (ji.foundMethod == JournalItem.FoundMethod.See && ji.seeObject == this.seeObject && ji.hasFound ()) {
				DestroyImmediate (this);
				break;
			}
		}
	}
}
