/*
 * Switches a bush between its picked, berry-laden and snowy looks by setting its tag, sprite,
 * shadow sprite and collider, and hands out random pick counts, pick times and berry stacks. The
 * tag, "Bush" or "BerryBush", is the state that setSeasonSprite reads back in spring, so
 * takeBerries and repopulate change tag and sprite together.
 */
using UnityEngine;

public class BerryController : SeasonObject {

	public Sprite bush;
	public Sprite berryBush;
	public Sprite snowBush;
	public Vector2 berryAmount = new Vector2(1,3), totalPickCount = new Vector2(3,4), pickTime = new Vector2(1f,4f);
	public InventoryItem.Item droppedBerry = InventoryItem.Item.Berry;

	public float getPickCount(){
		// Float Random.Range includes both ends, so with (3,4) any value from 3.0 to 4.0 may come
		// back.
		return Random.Range(totalPickCount.x,totalPickCount.y);
	}

	public void takeBerries(){
		transform.tag = "Bush";
		transform.GetComponent<SpriteRenderer>().sprite = bush;
		transform.GetComponent<ShadowCreator>().setShadowSprite(berryBush);
	}

	public float getPickTime(){
		return Random.Range(pickTime.x,pickTime.y);
	}

	public InventoryItem getBerry(){
		// Integer Random.Range excludes its upper bound, so with the default (1,3) the stack holds
		// 1 or 2 berries.
		return new InventoryItem(droppedBerry,Random.Range(Mathf.RoundToInt(berryAmount.x),Mathf.RoundToInt(berryAmount.y)));
	}

	public void repopulate(){
		transform.tag = "BerryBush";
		transform.GetComponent<SpriteRenderer>().sprite = berryBush;
		transform.GetComponent<ShadowCreator>().setShadowSprite(berryBush);
	}

	public override void setSeasonSprite(Season season){
		if(season == Season.Spring){
			// A bush still showing the snow sprite is coming out of winter, so it regrows its
			// berries before the tag is read below.
			if (transform.GetComponent<SpriteRenderer>().sprite == snowBush) {
				repopulate();
			}
			transform.GetComponent<SpriteRenderer>().sprite = transform.tag.Equals("Bush") ? bush : berryBush;
			transform.GetComponent<ShadowCreator>().setShadowSprite(transform.tag.Equals("Bush") ? bush : berryBush);
			GetComponent<Collider2D>().enabled = true;
		}else{
			transform.GetComponent<SpriteRenderer>().sprite = snowBush;
			transform.GetComponent<ShadowCreator>().setShadowSprite(snowBush);
			GetComponent<Collider2D>().enabled = false;
		}
	}
}
