using UnityEngine;

/// <summary>
/// A storage of 12 slots that the HUD offers beside the inventory when it is close by.
/// </summary>
public class ExtraStorage : MonoBehaviour {
	public InventoryItem[] items = HUDController.emptySlots(12);
	public Transform[] slots = new Transform[12];
}
