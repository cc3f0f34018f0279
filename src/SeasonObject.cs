using UnityEngine;

/// <summary>
/// An object whose sprite changes with the season; DayController calls setSeasonSprite.
/// </summary>
public abstract class SeasonObject : MonoBehaviour {
	public enum Season {
		Spring, Winter
	}

	public abstract void setSeasonSprite(Season season);
}
