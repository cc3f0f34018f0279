using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One save slot button of the title's continue menu.
/// </summary>
public class ContinueGameFile : MonoBehaviour {
	public Text tvDay;
	public Text tvPlayTime;
	public Image ivScreenshot;

	/// <summary>
	/// A null save shows an empty slot.
	/// </summary>
	public void setUp(SaveContainer save, bool useScreenShotCache){
		GetComponent<Button>().enabled = true;
		Texture2D screenShot = save == null ? null : save.getScreenshot(useScreenShotCache);
		tvDay.text = save == null ? "" : "Day " + save.dayNumber;
		tvPlayTime.text = save == null ? "" : save.getPlayTime();
		ivScreenshot.enabled = screenShot != null;
		if(screenShot != null){
			ivScreenshot.sprite = Sprite.Create(screenShot, new Rect(0, 0, screenShot.width, screenShot.height), new Vector2(0.5f, 0.5f));
		}
	}

	public void makeNotButton(){
		GetComponent<Button>().enabled = false;
	}
}
