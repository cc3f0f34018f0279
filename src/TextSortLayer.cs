/*
 * Applies an inspector-set sorting order and sorting layer name to this object's text mesh
 * renderer once at start.
 */
using UnityEngine;

public class TextSortLayer : MonoBehaviour {
	public int sortingLayer;
	public string sortingName;
	// Use this for initialization
	void Start () {
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = sortingLayer;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = sortingName;
	}
}
