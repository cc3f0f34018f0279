using UnityEngine;

public class FireController : MonoBehaviour {
	// The wood in the fire, as a camp saves it.
	public float fire;
	public bool onFire;

	public bool hasWood(){
		return fire > 0;
	}
}
