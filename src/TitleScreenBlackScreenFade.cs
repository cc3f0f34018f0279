using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

/// <summary>
/// A full-screen black Image that fades in before the title loads a level.
/// </summary>
public class TitleScreenBlackScreenFade : MonoBehaviour {
	public static TitleScreenBlackScreenFade instance;
	public float fadeTime = 1f;

	void Awake(){
		instance = this;
	}

	public static void fadeOut(Action<bool> after){
		instance.StartCoroutine(instance.fade(after));
	}

	IEnumerator fade(Action<bool> after){
		// Unscaled time, so the fade runs in a paused game.
		Image black = GetComponent<Image>();
		float startTime = Time.unscaledTime;
		while(Time.unscaledTime - startTime < fadeTime){
			black.color = new Color(0, 0, 0, Mathf.Lerp(0, 1, (Time.unscaledTime - startTime) / fadeTime));
			yield return null;
		}
		black.color = new Color(0, 0, 0, 1);
		after(false);
	}
}
