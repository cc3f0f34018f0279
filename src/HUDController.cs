/*
 * Keeps the player's 11 inventory items and 3 crafting items and draws them, with the items of the
 * nearest storage, on slot transforms. Indexes 0 to 25 pass through slotAt to one of three arrays,
 * and slotIndexes skips the storage range when no storage is near. A dragged item follows the
 * pointer in a coroutine until the main input is released or the inventory closes, then joins the
 * closest empty or matching slot, or else stays on the ground. addItem fills the player's own
 * slots and drops what does not fit; both paths update the journal.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The inventory on the object named "HUD". Slot indexes: 0-10 inventory, 11-22 the closest extra
/// storage, 23-25 crafting.
/// </summary>
public class HUDController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; with several HUDControllers the last one awoken wins.
	/// </summary>
	public static HUDController instance;

	/// <summary>
	/// Every slot starts as a None item with a total of 0, so slots are never null and None marks
	/// an empty one.
	/// </summary>
	public InventoryItem[] items = emptySlots(11);
	public InventoryItem[] craftingSlots = emptySlots(3);
	public Transform[] inventorySlots = new Transform[11];
	public Transform[] craftingSlotTransforms = new Transform[3];
	// Indexed by InventoryItem.Item; None has no sprite.
	public Sprite[] itemSprites;
	public GameObject inventoryPanel;
	public Transform droppedItemPrefab;

	public bool open;
	public float grabDroppedItemDistance = 10f;
	/// <summary>
	/// A dragged item must land strictly closer than this to a slot, measured in x and y.
	/// </summary>
	public float slotDistance = 0.6f;
	/// <summary>
	/// Only storage strictly closer than this to the HUD's own transform is used.
	/// </summary>
	public float extraDistance = 3f;
	/// <summary>
	/// Used as the sorting order of an item while it is dragged on the HUD layer.
	/// </summary>
	public int itemSortingLayer = 100;

	void Awake(){
		instance = this;
	}

	public static InventoryItem[] emptySlots(int count){
		InventoryItem[] slots = new InventoryItem[count];
		for(int i = 0; i < count; i++){
			slots[i] = new InventoryItem(InventoryItem.Item.None, 0);
		}
		return slots;
	}

	public void openInventory(){
		open = true;
		inventoryPanel.SetActive(true);
		redrawInventory();
	}

	/// <summary>
	/// Gives the slot array and place of an index; storage indexes need extra.
	/// </summary>
	Transform slotAt(int index, ExtraStorage extra, out InventoryItem[] slots, out int at){
		// Index 15 gives extra.items at 4 and index 24 gives craftingSlots at 1; indexes 11 to 22
		// need a non-null extra.
		if(index < 11){
			slots = items;
			at = index;
			return inventorySlots[at];
		}else if(index < 23){
			slots = extra.items;
			at = index - 11;
			return extra.slots[at];
		}
		slots = craftingSlots;
		at = index - 23;
		return craftingSlotTransforms[at];
	}

	/// <summary>
	/// Every slot index; the storage's only when there is one.
	/// </summary>
	IEnumerable<int> slotIndexes(ExtraStorage extra){
		// Without storage this yields 0 to 10 and 23 to 25, 14 indexes; with storage it yields all
		// 26.
		for(int i = 0; i < 26; i++){
			if(extra != null || i < 11 || i >= 23){
				yield return i;
			}
		}
	}

	/// <summary>
	/// The nearest slot within slotDistance that is empty or holds the same kind of item, or -1.
	/// </summary>
	public int findClosestSlot(Vector3 position, InventoryItem item){
		ExtraStorage extra = getClosestExtra();
		int chosen = -1;
		// Starting at slotDistance means nothing farther is chosen, and since the test is strict,
		// a tie keeps the lower index.
		float distance = slotDistance;
		foreach(int i in slotIndexes(extra)){
			InventoryItem[] slots;
			int at;
			Transform place = slotAt(i, extra, out slots, out at);
			if((slots[at].item == InventoryItem.Item.None || slots[at].item == item.item) && Vector2.Distance(position, place.position) < distance){
				distance = Vector2.Distance(position, place.position);
				chosen = i;
			}
		}
		return chosen;
	}

	public ExtraStorage getClosestExtra(){
		ExtraStorage closest = null;
		float distance = extraDistance;
		foreach(ExtraStorage extra in FindObjectsOfType<ExtraStorage>()){
			if(Vector2.Distance(extra.transform.position, transform.position) < distance){
				distance = Vector2.Distance(extra.transform.position, transform.position);
				closest = extra;
			}
		}
		return closest;
	}

	public void redrawInventory(){
		ExtraStorage extra = getClosestExtra();
		foreach(int i in slotIndexes(extra)){
			InventoryItem[] slots;
			int at;
			Transform place = slotAt(i, extra, out slots, out at);
			bool empty = slots[at].item == InventoryItem.Item.None;
			// The sprite is looked up by the item's enum value and the count is its total; an
			// empty slot clears both.
			place.GetComponent<SpriteRenderer>().sprite = empty ? null : itemSprites[(int)slots[at].item];
			place.GetComponent<TextMesh>().text = empty ? "" : slots[at].total.ToString();
		}
	}

	public void checkJournalItems(InventoryItem item){
		foreach(JournalItem ji in MainMenuController.instance.journalItems){
			// Only entries not yet found are marked, so collecting the same kind again changes
			// nothing.
			if(ji.foundMethod == JournalItem.FoundMethod.Collect && ji.item == item.item && !ji.hasFound()){
				ji.setHasFound(transform);
			}
		}
	}

	public Transform createDroppedItem(InventoryItem item, Vector3 position){
		return createDroppedItem(item, position, true);
	}

	public Transform createDroppedItem(InventoryItem item, Vector3 position, bool onGround){
		Transform dropped = Instantiate(droppedItemPrefab, position, Quaternion.identity);
		InventoryItemIndex index = dropped.GetComponent<InventoryItemIndex>();
		index.item = item;
		index.spriteTransform.GetComponent<SpriteRenderer>().sprite = itemSprites[(int)item.item];
		drawDropped(index, onGround);
		return dropped;
	}

	/// <summary>
	/// On the ground by the depth rule of PlaceablePickup, else above the inventory as it is dragged.
	/// </summary>
	void drawDropped(InventoryItemIndex index, bool onGround){
		SpriteRenderer sprite = index.spriteTransform.GetComponent<SpriteRenderer>();
		sprite.sortingLayerName = onGround ? "GroundObjects" : "HUD";
		// On the ground the order is y times -10, rounded: y 2.34 gives -23 and y -1.5 gives 15,
		// so items lower on screen draw in front.
		sprite.sortingOrder = onGround ? Mathf.RoundToInt(index.transform.position.y * -10) : itemSortingLayer;
	}

	public void startDragingObject(Transform droppedItem){
		StartCoroutine(dragObject(droppedItem.GetComponent<InventoryItemIndex>()));
	}

	IEnumerator dragObject(InventoryItemIndex dropped){
		// Steps once per frame and keeps the item's own z; closing the inventory ends the drag
		// just as releasing does.
		while(InputController.instance.displayInput.main.held && open){
			Vector3 wPoint = Camera.main.ScreenToWorldPoint(InputController.instance.displayInput.point);
			dropped.transform.position = new Vector3(wPoint.x, wPoint.y, dropped.transform.position.z);
			yield return null;
		}
		int index = findClosestSlot(dropped.transform.position, dropped.item);
		// With no slot near, the item stays where it was let go and is drawn on the ground again.
		if(index == -1){
			drawDropped(dropped, true);
			yield break;
		}
		InventoryItem[] slots;
		int at;
		// The storage is looked up again at the moment of release.
		slotAt(index, getClosestExtra(), out slots, out at);
		if(slots[at].item == dropped.item.item){
			slots[at].total += dropped.item.total;
		}else{
			slots[at] = dropped.item;
		}
		checkJournalItems(dropped.item);
		Destroy(dropped.gameObject);
		redrawInventory();
	}

	/// <summary>
	/// Into the first slot of the same kind, else the first empty one; a full inventory drops it here.
	/// </summary>
	public void addItem(InventoryItem item, bool checkJournal, bool redraw){
		// A matching slot anywhere beats an earlier empty one: with slot 0 empty and wood in slot
		// 3, more wood is added to slot 3.
		int index = Array.FindIndex(items, slot => slot.item == item.item);
		if(index == -1){
			index = Array.FindIndex(items, slot => slot.item == InventoryItem.Item.None);
		}
		// With neither a match nor an empty slot, the item is dropped at the HUD's position, and
		// the journal check below still runs.
		if(index == -1){
			createDroppedItem(item, transform.position);
		}else if(items[index].item == item.item){
			items[index].total += item.total;
		}else{
			items[index] = item;
		}
		if(checkJournal){
			checkJournalItems(item);
		}
		// Passing false lets a caller add several items and redraw once.
		if(redraw){
			redrawInventory();
		}
	}
}
