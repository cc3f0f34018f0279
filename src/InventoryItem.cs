using System;

/// <summary>
/// A stack of one kind of item; None is an empty slot. Saves keep the item as its int.
/// </summary>
[Serializable]
public class InventoryItem {
	public enum Item {
		None, Log, Stick, BigRock, Berry, Trap, Snare, EnergyBar
	}

	public Item item;
	public int total;

	public InventoryItem(Item item, int total){
		this.item = item;
		this.total = total;
	}
}
