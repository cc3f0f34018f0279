using UnityEngine;

/// <summary>
/// Marks a dropped item: what it holds, and the child that carries its SpriteRenderer.
/// </summary>
public class InventoryItemIndex : MonoBehaviour {
	public InventoryItem item;
	public Transform spriteTransform;
}
