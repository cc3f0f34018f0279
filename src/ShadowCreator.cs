using UnityEngine;

/// <summary>
/// A shadow sprite drawn just behind its object.
/// </summary>
public class ShadowCreator : MonoBehaviour {
	public SpriteRenderer shadowRenderer;

	public void setShadowSprite(Sprite sprite){
		shadowRenderer.sprite = sprite;
	}

	public void setSortingOrder(int order){
		shadowRenderer.sortingOrder = order - 1;
	}

	public void setActive(bool active){
		shadowRenderer.enabled = active;
	}
}
