using System.Collections;
using UnityEngine;

public class DayController : MonoBehaviour {
	public static DayController instance;
	public SeasonObject.Season season;

	void Awake(){
		instance = this;
	}

	// Applied a frame after Start, once every plant has started and set its own sprite.
	IEnumerator Start(){
		yield return null;
		setSeason(season);
	}

	public void setSeason(SeasonObject.Season season){
		this.season = season;
		foreach(SeasonObject seasonObject in FindObjectsOfType<SeasonObject>()){
			seasonObject.setSeasonSprite(season);
		}
	}
}
