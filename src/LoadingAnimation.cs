/*
 * Switches between a loading object and a start-game object, showing one at a time, and separately
 * shows a death message.
 */
using UnityEngine;

public class LoadingAnimation : MonoBehaviour {
	public GameObject loading;
	public GameObject startGame;
	public GameObject youAreDead;

	public void tryShowLoading(){
		loading.SetActive(true);
		startGame.SetActive(false);
	}

	public void tryShowStartGame(){
		loading.SetActive(false);
		startGame.SetActive(true);
	}

	public void showYouAreDead(){
		youAreDead.SetActive(true);
	}
}
