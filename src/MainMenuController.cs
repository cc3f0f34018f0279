/*
 * Makes the scene's journal entries reachable through a static instance set in Awake.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	public static MainMenuController instance;
	public JournalItem[] journalItems;

	void Awake(){
		instance = this;
	}
}
