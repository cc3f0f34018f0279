/*
 * Shows a fireweed plant as one randomly chosen sprite or as a picked sprite, keeps the picked
 * flag as a 0/1 state through getState and setState, and hides the plant and disables its collider
 * outside spring.
 */
using UnityEngine;

public class FireweedController : SeasonObject {
	public Sprite[] fireweedSprites;
	public Sprite pickedSprite;
	public SpriteRenderer renderer;
	public ShadowCreator shadow;
	public bool picked;

	void Start(){
		// Integer Random.Range excludes the length, so ind is a valid index as long as
		// fireweedSprites is not empty.
		int ind = Random.Range(0, fireweedSprites.Length);
		renderer.sprite = picked?pickedSprite : fireweedSprites[ind];
		shadow.setShadowSprite(picked?pickedSprite : fireweedSprites[ind]);
	}

	public void pickFireWeed(){
		picked = true;
		renderer.sprite = pickedSprite;
		shadow.setShadowSprite(pickedSprite);
	}

	public int getState(){
		return picked?1:0;
	}

	public void setState(int state){
		picked = state != 0;
		if(picked){
			pickFireWeed();
		}
	}

	public override void setSeasonSprite(Season season){
		if(season == Season.Spring){
			int ind = Random.Range(0, fireweedSprites.Length);
			renderer.sprite = picked?pickedSprite : fireweedSprites[ind];
			shadow.setShadowSprite(picked?pickedSprite : fireweedSprites[ind]);
			GetComponent<Collider2D>().enabled = true;
		}else{
			renderer.sprite = null;
			shadow.setShadowSprite(null);
			GetComponent<Collider2D>().enabled = false;
		}
	}

}
