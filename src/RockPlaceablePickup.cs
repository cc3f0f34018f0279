/*
 * Picking up a rock in spring may release a worm, at most once per wormDiff seconds and with
 * probability spawnWormChance.
 */
using UnityEngine;

public class RockPlaceablePickup : PlaceablePickup {
	public Transform worm;
	float lastWormSpawn = -100f;
	public float wormDiff = 60f;
	public float spawnWormChance = 0.3f;

	public override void onPickup(){
		base.onPickup();
		if(DayController.instance.season == SeasonObject.Season.Spring &&
			lastWormSpawn < Time.time - wormDiff &&
			Random.value < spawnWormChance){
			// Integer Random.Range excludes 2, so amount is always 1.
			var amount = Random.Range(1,2);
			for(int x=0;x <amount;x++){
				Instantiate(worm,transform.position,Quaternion.identity);
				lastWormSpawn = Time.time;
			}
		}
	}

	public override void onDrop(){
		base.onDrop();

	}
}
