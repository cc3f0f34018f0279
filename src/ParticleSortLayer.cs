/*
 * Applies an inspector-set sorting order and sorting layer name to this object's particle renderer
 * once at start.
 */
using UnityEngine;

public class ParticleSortLayer : MonoBehaviour {
	public int sortingLayer;
	public string sortingName;
	// Use this for initialization
	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingLayer;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingName;
	}
}
