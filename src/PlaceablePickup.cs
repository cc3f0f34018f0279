/*
 * Lets the player take a placed world object by pressing or long-pressing it within reach of the
 * HUD, drag it under the pointer and drop it into a slot. Update detects the press and starts
 * pickUpItem, which turns traps and snares into new dragged items, otherwise follows the pointer
 * while input is held, then stores the item or puts the object back. Subclasses hook in through
 * onPickup and onDrop, and pickingUp blocks a second pickup during a drag.
 */
using UnityEngine;
using System.Collections;

public class PlaceablePickup : MonoBehaviour {

	public HUDController hudController;
	public InventoryItem item;
	public bool pickingUp;
	public bool canPickUp = true;
	public bool mustBeLongPress;
	public float pressLength = 0.3f; 
	/// <summary>
	/// lastPressOn follows the current time until a long press begins, so Time.time - lastPressOn
	/// measures how long that press has lasted.
	/// </summary>
	float lastPressOn;
	bool pressing;

	// Use this for initialization
	public virtual void Start () {
		hudController = GameObject.Find ("HUD").transform.GetComponent<HUDController>();
	}

	void Update () {

		if(!pressing){
			lastPressOn = Time.time;
		}

		if(!pickingUp){
			// && binds tighter than ||, so this passes on onDown, or while held once a long press
			// is already under way.
			if(InputController.instance.displayInput.main.onDown || InputController.instance.displayInput.main.held && mustBeLongPress && pressing){
				if(Vector2.Distance(transform.position, hudController.transform.position) < hudController.grabDroppedItemDistance){
					RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(InputController.instance.displayInput.point),Vector2.zero);
					foreach(RaycastHit2D hit in hits){
						if(hit.transform == transform && canPickUp){
							// For long-press objects the first hit only sets pressing; later held
							// frames come back here until pressLength passes, 0.3 seconds by
							// default.
							if(!mustBeLongPress || Time.time-lastPressOn > pressLength){
								if(hudController.open){
									StartCoroutine(pickUpItem());
								}else{
									hudController.openInventory();
									StartCoroutine(pickUpItem());
								}
							}else{
								pressing = true;
							}
							break;
						}
					}
				}
			}
		}


		if(InputController.instance.displayInput.main.onUp){
			pressing = false;
		}
	}

	public virtual void onPickup(){}
	public virtual void onDrop(){}

	IEnumerator pickUpItem(){
		Debug.Log("Pick Up Item");
		// A trap whose state is None is replaced by a new dragged Trap item and this object is
		// destroyed; a snare below is handled the same way.
		if(transform.GetComponent<TrapController>() != null && transform.GetComponent<TrapController>().state == TrapController.State.None){
			var newObject = hudController.createDroppedItem(
				new InventoryItem(InventoryItem.Item.Trap, 1),
				transform.position, false);
			hudController.startDragingObject(newObject);
			Destroy(this.gameObject);
			yield return null;
		}

		if(transform.GetComponent<SnareController>() != null){
			var newObject = hudController.createDroppedItem(
				new InventoryItem(InventoryItem.Item.Snare, 1),
				transform.position, false);
			hudController.startDragingObject(newObject);
			Destroy(this.gameObject);
			yield return null;
		}

		pickingUp = true;
		onPickup();
		Vector3 originalPosition = transform.position;
		GetComponent<Renderer>().sortingLayerName = "HUD";
		GetComponent<Renderer>().sortingOrder = hudController.itemSortingLayer;
		transform.GetComponent<ShadowCreator>().setActive(false);
		while(InputController.instance.displayInput.main.held && hudController.open){
			Vector3 wPoint = Camera.main.ScreenToWorldPoint(InputController.instance.displayInput.point); 
			transform.position = new Vector3(
				wPoint.x, 
				wPoint.y,
				transform.position.z);
			yield return null;
		}
		// Slot indices map as 0–10 player items, 11–22 the closest extra container's items and
		// 23–25 crafting slots; -1 means no slot was found.
		int index = hudController.findClosestSlot(transform.position, item);
		if(index != -1 && hudController.open){
			Debug.Log(index);
			if(index < 11){
				// A slot takes the item when it holds the same kind, adding one to its total, or
				// when it is empty, storing this item; any other slot leaves the object to fall
				// through and return.
				if(hudController.items[index].item == item.item){
					hudController.items[index].total ++;
					hudController.checkJournalItems(item);
					yield return null;
					hudController.redrawInventory();
					Destroy(this.gameObject);
				}else if(hudController.items[index].item == InventoryItem.Item.None){
					hudController.items[index] = item;
					hudController.checkJournalItems(item);
					yield return null;
					hudController.redrawInventory();
					Destroy(this.gameObject);
				}
			}else if(index < 23){
				if(hudController.getClosestExtra().items[index-11].item == item.item){
					hudController.getClosestExtra ().items[index-11].total ++;
					hudController.checkJournalItems(item);
					yield return null;
					hudController.redrawInventory();
					Destroy(this.gameObject);
				}else if(hudController.getClosestExtra ().items[index-11].item == InventoryItem.Item.None){
					hudController.getClosestExtra().items[index-11] = item;
					hudController.checkJournalItems(item);
					yield return null;
					hudController.redrawInventory();
					Destroy(this.gameObject);
				}
			}else if(index < 26){
				if(hudController.craftingSlots[index-23].item == item.item){
					hudController.craftingSlots[index-23].total ++;
					hudController.checkJournalItems(item);
					yield return null;
					hudController.redrawInventory();
					Destroy(this.gameObject);
				}else if(hudController.craftingSlots[index-23].item == InventoryItem.Item.None){
					hudController.craftingSlots[index-23] = item;
					hudController.checkJournalItems(item);
					yield return null;
					hudController.redrawInventory();
					Destroy(this.gameObject);
				}
			}
		}
		// Reached when no slot accepted the item or the inventory closed during the drag: the
		// object returns to its spot and its order is recomputed from y, e.g. y = 1.2 gives -12.
		transform.position = originalPosition;
		transform.GetComponent<ShadowCreator>().setActive(true);
		GetComponent<Renderer>().sortingLayerName = "GroundObjects";
		GetComponent<Renderer>().sortingOrder = Mathf.RoundToInt(transform.position.y*-10);
		pickingUp = false;
		onDrop();
	}

}
