using UnityEngine;

public class DayController : MonoBehaviour {
	public static DayController instance;
	public SeasonObject.Season season;

	void Awake(){
		instance = this;
	}

	void Start(){
		setSeason(season);
	}

	public void setSeason(SeasonObject.Season season){
		this.season = season;
		foreach(SeasonObject seasonObject in FindObjectsOfType<SeasonObject>()){
			seasonObject.setSeasonSprite(season);
		}
	}
}
